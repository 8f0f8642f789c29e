/*
 * Plays anim on a 100 ms timer: each tick rereads the frame array, wraps the index, paints that
 * frame into an off-screen bitmap and copies the finished picture onto the form, then advances the
 * index. anim is read on every tick, so it must be set before the first one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace _2dGrph
{
	/// <summary>
	/// Plays the frames of anim one after another, over and over.
	/// </summary>
	public class animate : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		public Anim anim;
		private int frame;

		public animate()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 100;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// animate
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(496, 280);
			this.Name = "animate";
			this.Text = "Animation";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.animate_Closing);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			GrpLst[] frames = anim.getFrameArray();
			if (frames.Length == 0) return;
			// The array is fetched afresh each tick, so the wrap happens here: with two frames,
			// frame runs 0, 1, then 2 resets to 0.
			if (frame >= frames.Length) frame = 0;
			redraw(frames[frame]);
			frame++;
		}

		private void redraw(GrpLst l)
		{
			Graphics G = this.CreateGraphics();
			Bitmap bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			Graphics graph = Graphics.FromImage(bmp);
			graph.Clear(this.BackColor);
			foreach (GrpObj G0 in l.list)
			{
				PointF [] PrPoints = (PointF[])G0.pointList.ToArray(typeof(PointF));
				// A fill needs at least three points; two points still get the outline below.
				if (PrPoints.Length > 2)
				{
					GraphicsPath GPth = new GraphicsPath();
					GPth.AddPolygon(PrPoints);
					PathGradientBrush GBr = new PathGradientBrush(GPth);
					GBr.CenterPoint = G0.centerPoint;
					GBr.CenterColor = G0.centerColor;
					GBr.SurroundColors = new Color[] {G0.color};
					graph.FillPolygon(GBr, PrPoints);
					GBr.Dispose();
					GPth.Dispose();
				}
				if (PrPoints.Length > 1) using (Pen pen = new Pen(G0.color)) graph.DrawPolygon(pen, PrPoints);
			}
			G.DrawImageUnscaled(bmp, 0, 0);
			graph.Dispose();
			bmp.Dispose();
			G.Dispose();
		}

		private void animate_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.timer1.Stop();
		}
	}
}
