/*
 * Implements a polygon animation editor: the user draws, selects and transforms polygons on panel1
 * and stores snapshots of them as numbered frames. Mouse handlers on panel1 drive a selection
 * rectangle (s_r) and edit the working list g_l. Drags in the two small picture boxes preview a
 * rotation or scale in moving_g_l and apply it on release. Every handler only changes state and
 * then calls redraw, which paints the whole scene. Frames live in anim, which is built around g_l;
 * Store copies g_l into a frame, getFrame copies a frame back, and Saver/Loader binary-serialize
 * anim. status is public and not set by the constructor, so it must be assigned before any panel1
 * mouse event reads status.Mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace _2dGrph
{
	/// <summary>
	/// Summary description for animator.
	/// </summary>
	public partial class animator : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Rectangle dragged with the left button: p1 is set on press through resetRect, p2 follows
		/// the cursor, and its drawing flag tells MouseMove whether a left drag is in progress.
		/// </summary>
		private SelectRectB s_r;
		/// <summary>
		/// Polygons being edited; anim is created around this list, and Loader replaces both
		/// together.
		/// </summary>
		private ExtGrpLst g_l;
		/// <summary>
		/// Preview copies shown during a drag, drawn as plain outlines on top of g_l; each release
		/// clears it.
		/// </summary>
		private GrpLst moving_g_l;
		private Anim anim;
		public Status status;

		/// <summary>
		/// True while a polygon is being clicked in point by point; first keeps its first vertex so
		/// a click near it can close the shape.
		/// </summary>
		private bool start;
		/// <summary>
		/// Set on right press when the cursor is within 3 pixels of a vertex of selectedObj; pubP
		/// then follows the cursor and pubP1 keeps the vertex's old position, so movPoint1 can find
		/// the vertex on release.
		/// </summary>
		private bool nomove;
		private Point first;
		private GrpObj pubO;
		private PointF pubP;
		private PointF pubP1;
		/// <summary>
		/// Left-press position; every drag offset for moving points or polygons is measured from
		/// here.
		/// </summary>
		private Point glbStpoint;
		private myMouse mouse;
		/// <summary>
		/// Rebuilt on each redraw from every polygon that has more than two points.
		/// </summary>
		private GraphicsPath gr_pthGlb;
		/// <summary>
		/// Pivot for rotation and scaling, set by a click in CenterPoint mode and drawn as a red
		/// circle.
		/// </summary>
		private Point centerPoint;
		/// <summary>
		/// Last cursor position inside pictureBox1, in that box's own coordinates.
		/// </summary>
		private Point anglePoint;
		/// <summary>
		/// Last cursor position inside pictureBox2; its offset from the box centre sets the scale
		/// factors.
		/// </summary>
		private Point sizePoint;
		/// <summary>
		/// True from press to release in the matching picture box, so MouseMove previews only while
		/// the button is held.
		/// </summary>
		private bool startAngle;
		private bool startSize;
		/// <summary>
		/// Toggled by toolbar tags "1" and "2"; they switch vertex markers and gradient fills in
		/// redraw.
		/// </summary>
		private bool vertex;
		private bool filled;

		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBarButton toolBarButton12;
		
		


		public animator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent has to run first, because myMouse reads panel1's bounds.
			s_r = new SelectRectB(this);
			g_l = new ExtGrpLst();
			moving_g_l = new GrpLst();
			anim = new Anim(g_l);
			gr_pthGlb = new GraphicsPath();
			// An X of -1 means no vertex is being dragged, so redraw draws no red marker.
			pubP.X = -1;
			mouse = new myMouse(new Point(panel1.Left,panel1.Top), new Point(panel1.Right,panel1.Bottom));
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Draws the rotation dial in pictureBox1 into a bitmap first and copies it over in one
		/// step: a blue centre dot and a line to anglePoint. It then repaints the main panel.
		/// </summary>
		private void redrawCtr1()
		{
			Graphics G = this.pictureBox1.CreateGraphics();
			Bitmap bmp = new Bitmap(this.pictureBox1.Width, this.pictureBox1.Height);
			Graphics graph = Graphics.FromImage(bmp);     
			graph.Clear( pictureBox1.BackColor);
			Point center = new Point(bmp.Width/2,bmp.Height/2);
			graph.DrawEllipse(Pens.Blue, center.X-2, center.Y-2, 4, 4);
			// The line is skipped when the cursor has left the box to the left and X has gone
			// negative.
			if (anglePoint.X>=0) graph.DrawLine(Pens.Black, center.X, center.Y, anglePoint.X , anglePoint.Y);
			G.DrawImageUnscaled(bmp, 0, 0);
			graph.Dispose();
			bmp.Dispose();
			G.Dispose();
			redraw();

		}

		/// <summary>
		/// Draws the zoom crosshair: blue axes through the centre, which stands for scale 1, and
		/// black axes through sizePoint.
		/// </summary>
		private void redrawCtr2()
		{
			Graphics G = this.pictureBox2.CreateGraphics();
			Bitmap bmp = new Bitmap(this.pictureBox2.Width, this.pictureBox2.Height);
			Graphics graph = Graphics.FromImage(bmp);     
			graph.Clear( pictureBox2.BackColor);
			Point center = new Point(bmp.Width/2,bmp.Height/2);
			graph.DrawLine(Pens.Blue, center.X, 0 , center.X, bmp.Height);
			graph.DrawLine(Pens.Blue, 0, center.Y , bmp.Width, center.Y);
			if (sizePoint.X>=0)
			{
				graph.DrawLine(Pens.Black, sizePoint.X, 0 , sizePoint.X, bmp.Height);
				graph.DrawLine(Pens.Black, 0, sizePoint.Y , bmp.Width, sizePoint.Y);
			}
			G.DrawImageUnscaled(bmp, 0, 0);
			graph.Dispose();
			bmp.Dispose();
			G.Dispose();
			redraw();
		}


		/// <summary>
		/// Paints the full scene off-screen in this order: selection rectangle, pivot, the g_l
		/// polygons, the moving_g_l previews, then the dragged-vertex marker. Later items therefore
		/// appear on top.
		/// </summary>
		private void redraw()
		{
			Graphics G = this.panel1.CreateGraphics();
			Bitmap bmp = new Bitmap(this.panel1.Width, this.panel1.Height);
			Graphics graph = Graphics.FromImage(bmp);     
			graph.Clear( panel1.BackColor);
			gr_pthGlb.Reset();

			if (s_r.visible)
			{
				graph.DrawLine(Pens.Black, s_r.p1.X, s_r.p1.Y , s_r.p1.X, s_r.p2.Y);
				graph.DrawLine(Pens.Black, s_r.p1.X, s_r.p2.Y , s_r.p2.X, s_r.p2.Y);
				graph.DrawLine(Pens.Black, s_r.p2.X, s_r.p2.Y , s_r.p2.X, s_r.p1.Y);
				graph.DrawLine(Pens.Black, s_r.p2.X, s_r.p1.Y , s_r.p1.X, s_r.p1.Y);
			}
			using (Pen pen = new Pen(Color.Red,2)) graph.DrawEllipse(pen, centerPoint.X-3, centerPoint.Y-3, 6, 6);
			// Points are copied into an array, because the GDI+ polygon and path calls take
			// arrays.
			foreach (GrpObj G0 in g_l.list)
			{
				PointF [] PrPoints = new PointF[G0.pointList.Count];
				int indx =0;
				foreach (PointF P in G0.pointList)
				{
					PrPoints[indx]= P;
					if (vertex)
					{ 
						graph.DrawEllipse(Pens.Black, P.X-3, P.Y-3, 6, 6);
						if (G0.selected)
						{
							// pointsSelected holds vertex indices; each vertex whose index is
							// listed is filled red.
							foreach(int j in G0.pointsSelected)
								if (j == indx)
								{
									Brush myBrush = Brushes.Red;
									graph.FillEllipse(myBrush, P.X-3, P.Y-3, 6, 6);
								}
						}
					}

					indx++;
				}

				// With exactly two points DrawPolygon gives a single line. Centre marker, fill and
				// path outline start only at three points.
				if (G0.pointList.Count  >1)
				{
					using (Pen pen = new Pen(G0.color)) graph.DrawPolygon(pen, PrPoints);
					if (G0.pointList.Count  >2)
					{
						if (vertex & G0.selected) using (Pen pen = new Pen(Color.Black,3)) graph.DrawEllipse(pen, G0.centerPoint.X-3, G0.centerPoint.Y-3, 6, 6);
						GraphicsPath gr_pth = new GraphicsPath();
						gr_pthGlb.AddPolygon(PrPoints);
						gr_pth.AddPolygon(PrPoints);
						// The gradient runs from centerColor at the object's own centerPoint out
						// to color at the edges.
						if (filled)
						{
							GraphicsPath GPth = new GraphicsPath();
							GPth.AddPolygon(PrPoints);
							PathGradientBrush GBr = new PathGradientBrush(GPth);
							GBr.CenterPoint = G0.centerPoint;
							GBr.CenterColor = G0.centerColor ;
							GBr.SurroundColors = new Color[] {G0.color};
							graph.FillPolygon(GBr, PrPoints);
							GBr.Dispose();
							GPth.Dispose();
						}
						Pen MyPen = new Pen(G0.color);
						// A selected polygon's outline is redrawn over the coloured one in black,
						// 2 pixels wide.
						if (G0.selected == true)
						{
							MyPen.Color = Color.Black;
							MyPen.Width =2;
						}
						graph.DrawPath(MyPen, gr_pth);
						MyPen.Dispose();
						gr_pth.Dispose();
					}
				}
			}

			foreach (GrpObj G0 in moving_g_l.list)
			{
				PointF [] PrPoints = new PointF[G0.pointList.Count];
				int indx =0;
				foreach (PointF P in G0.pointList)
				{
					PrPoints[indx]= P;
					indx++;
					
					if (vertex) graph.DrawEllipse(Pens.Black, P.X-3, P.Y-3, 6, 6);
					
				}
	
				if (G0.pointList.Count  >1)
					using (Pen pen = new Pen(G0.color)) graph.DrawPolygon(pen, PrPoints);
			}


			if (pubP.X != -1) using (Pen pen = new Pen(Color.Red,2)) graph.DrawEllipse(pen, pubP.X-3, pubP.Y-3, 6, 6);

			// One blit of the finished bitmap, so the panel never shows a half-drawn frame.
			G.DrawImageUnscaled(bmp, 0, 0);
			graph.Dispose();
			bmp.Dispose();
			G.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(animator));
			this.panel1 = new System.Windows.Forms.Panel();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.button4 = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.button1 = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.Location = new System.Drawing.Point(8, 104);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 280);
			this.panel1.TabIndex = 0;
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// colorDialog1
			// 
			this.colorDialog1.FullOpen = true;
			this.colorDialog1.ShowHelp = true;
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.Color.DimGray;
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button4.Location = new System.Drawing.Point(8, 32);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(40, 48);
			this.button4.TabIndex = 4;
			this.button4.Text = "color";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3,
																						this.toolBarButton4,
																						this.toolBarButton5,
																						this.toolBarButton6,
																						this.toolBarButton7,
																						this.toolBarButton8,
																						this.toolBarButton9,
																						this.toolBarButton10,
																						this.toolBarButton11,
																						this.toolBarButton12});
			this.toolBar1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(560, 28);
			this.toolBar1.TabIndex = 5;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 6;
			this.toolBarButton1.Tag = "0";
			this.toolBarButton1.ToolTipText = "Cancel Poligon";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 10;
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton2.Tag = "1";
			this.toolBarButton2.ToolTipText = "Toggle Vertex(ON/OFF)";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 9;
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton3.Tag = "2";
			this.toolBarButton3.ToolTipText = "Filled Poligons (ON/OFF)";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 8;
			this.toolBarButton4.Tag = "3";
			this.toolBarButton4.ToolTipText = "Copy";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 7;
			this.toolBarButton5.Tag = "4";
			this.toolBarButton5.ToolTipText = "Paste";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 4;
			this.toolBarButton6.Tag = "5";
			this.toolBarButton6.ToolTipText = "Open";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 5;
			this.toolBarButton7.Tag = "6";
			this.toolBarButton7.ToolTipText = "Save";
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 3;
			this.toolBarButton8.Tag = "7";
			this.toolBarButton8.ToolTipText = "Add Point(s)";
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.ImageIndex = 1;
			this.toolBarButton9.Tag = "8";
			this.toolBarButton9.ToolTipText = "Cut selected Point(s)";
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.ImageIndex = 11;
			this.toolBarButton10.Tag = "9";
			this.toolBarButton10.ToolTipText = "Move 2 Top";
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.ImageIndex = 13;
			this.toolBarButton11.Tag = "10";
			this.toolBarButton11.ToolTipText = "X mirror";
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.ImageIndex = 12;
			this.toolBarButton12.Tag = "11";
			this.toolBarButton12.ToolTipText = "Y mirror";
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Gainsboro;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(48, 32);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 48);
			this.button1.TabIndex = 6;
			this.button1.Text = "color";
			this.button1.Click += new System.EventHandler(this.button1_Click1);
			// 
			// listBox1
			// 
			this.listBox1.BackColor = System.Drawing.Color.NavajoWhite;
			this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.listBox1.Location = new System.Drawing.Point(512, 28);
			this.listBox1.Name = "listBox1";
			this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBox1.Size = new System.Drawing.Size(48, 364);
			this.listBox1.TabIndex = 15;
			this.listBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseUp);
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Gainsboro;
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Cross;
			this.pictureBox1.Location = new System.Drawing.Point(144, 32);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Gainsboro;
			this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Cross;
			this.pictureBox2.Location = new System.Drawing.Point(240, 32);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 48);
			this.pictureBox2.TabIndex = 17;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
			this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
			this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 18;
			this.label1.Text = "Rotation:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(192, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "Zoom:";
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.checkBox1,
																				 this.label3,
																				 this.button5,
																				 this.button3,
																				 this.numericUpDown1});
			this.panel2.Location = new System.Drawing.Point(360, 32);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(144, 72);
			this.panel2.TabIndex = 0;
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(8, 48);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(128, 16);
			this.checkBox1.TabIndex = 28;
			this.checkBox1.Text = "Zoom/Rot all frames";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 27;
			this.label3.Text = "Frame";
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.LightGray;
			this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button5.Location = new System.Drawing.Point(72, 24);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(64, 20);
			this.button5.TabIndex = 26;
			this.button5.Text = "Animate";
			this.button5.Click += new System.EventHandler(this.button5_Click1);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.LightGray;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button3.Location = new System.Drawing.Point(72, 0);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(64, 20);
			this.button3.TabIndex = 25;
			this.button3.Text = "Store";
			this.button3.Click += new System.EventHandler(this.button3_Click3);
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(0, 24);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.ReadOnly = true;
			this.numericUpDown1.Size = new System.Drawing.Size(64, 20);
			this.numericUpDown1.TabIndex = 24;
			this.numericUpDown1.Click += new System.EventHandler(this.numericUpDown1_Click1);
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// animator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Linen;
			this.ClientSize = new System.Drawing.Size(560, 392);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "animator";
			this.Text = "Animation editor";
			this.Resize += new System.EventHandler(this.canvas_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.animator_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.canvas_KeyPress);
			this.Load += new System.EventHandler(this.canvas_Load);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Called with the finished rectangle. In Select mode it selects through g_l.selection. In
		/// Rect mode it adds a new object and appends the four corners in the order top-left,
		/// top-right, bottom-right, bottom-left, using the edge colour from button4 and the centre
		/// colour from button1.
		/// </summary>
		public void OnselectRectB(object sender, selectRectEventArgs e)
		{
			if (status.Mode == Action.Select) g_l.selection(s_r.getRect());
			if (status.Mode == Action.Rect)
			{
				Rectangle R = s_r.getRect();
				GrpObj gr0 = new GrpObj();
				gr0.setColor(this.button4.BackColor, this.button1.BackColor);
				g_l.addObj(gr0);
				g_l.addPoint(new Point(R.Left, R.Top));
				g_l.addPoint(new Point(R.Right, R.Top));
				g_l.addPoint(new Point(R.Right, R.Bottom));
				g_l.addPoint(new Point(R.Left, R.Bottom));
			}
		}



		private void canvas_Load(object sender, System.EventArgs e)
		{
			// Rebuilds the mouse bounds from panel1's current position and size.
			mouse = new myMouse(new Point(panel1.Left,panel1.Top), new Point(panel1.Right,panel1.Bottom));
		}

		

		/// <summary>
		/// Lists one integer per polygon in g_l order, so a list box index equals a g_l.list index;
		/// listBox1_MouseUp relies on this.
		/// </summary>
		private void listRefresh()
		{
			this.listBox1.Items.Clear();
			this.listBox1.ClearSelected();
			if (g_l.list.Count >0)
			{
				int indx =0;
				foreach (GrpObj gr0 in g_l.list)
				{
					this.listBox1.Items.Add(indx);
					if (gr0.selected)  this.listBox1.SetSelected(indx, true);  
					indx++;
				}
			}
		}

		/// <summary>
		/// Euclidean distance, e.g. (0,0) to (3,4) gives 5.
		/// </summary>
		float dist(Point S, Point F)
		{
			return (float)Math.Sqrt(Math.Pow(F.Y-S.Y,2)+ Math.Pow(F.X-S.X,2));
		}

		float dist(PointF S, PointF F)
		{
			return (float)Math.Sqrt(Math.Pow(F.Y-S.Y,2)+ Math.Pow(F.X-S.X,2));
		}

		private void panel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouse.setPos(new Point(e.X, e.Y));
			// A right drag only moves the marker if MouseDown grabbed a vertex.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (this.nomove)
				{
					pubP.X =e.X;
					pubP.Y =e.Y;
				}
			}
			else if (this.status.Mode == Action.MovePoints & s_r.drawing)
			{
				// The preview is rebuilt from g_l on every move with the selected points shifted
				// by the total drag. Pressing at (100,50) and moving to (110,45) shifts them by
				// (10,-5).
				this.moving_g_l.Clear();
				this.moving_g_l.list = g_l.getSelectedPointMovedList(e.X - this.glbStpoint.X,
					e.Y - this.glbStpoint.Y);
			}
			else if (this.status.Mode == Action.MovePoligon & s_r.drawing)
			{
				this.moving_g_l.Clear();
				this.moving_g_l.list = g_l.getSelectedTarsformedList( e.X- glbStpoint.X, e.Y - glbStpoint.Y);
			}
			else if (s_r.drawing)
			{
				// In any other mode a left drag extends the selection rectangle.
				s_r.p2.X = e.X;
				s_r.p2.Y = e.Y;
			}

			redraw();
		}

		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Move point
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				mouse.LeftDown = false;
				mouse.RightDown = true;
				
				// Hit-test the selected object's vertices; the loop doesn't stop at the first hit,
				// so the last vertex within 3 pixels wins.
				if (g_l.selectedObj != null)
				{
					this.nomove = false;
					foreach (PointF P in g_l.selectedObj.pointList)
					{
						PointF P1 = new PointF(e.X,e.Y);
						if (dist(P1,P) < 3 )
						{
							pubP = P;
							pubP1 = P;
							this.nomove= true;
						}
					}
				}
				else this.nomove = false;
			}
				// all the other moves
			else
			{
				this.mouse.LeftDown = true;
				this.mouse.RightDown = false;
				glbStpoint.X = e.X;
				glbStpoint.Y = e.Y;
				// Records where the drag starts and restarts the rectangle at the press point.
				s_r.resetRect(e.X,e.Y);
				if (status.Mode == Action.MovePoligon && g_l.almostOneSelected) moving_g_l.Clear();
				if (status.Mode == Action.MovePoints && g_l.almostOneSelected) moving_g_l.Clear();
			}
		}



		private void panel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Applies the vertex drag to the model only on release; until then only pubP has
				// changed.
				if (this.nomove) g_l.selectedObj.movPoint1(pubP1, pubP);
				this.nomove = false;
				pubP.X = -1;
			}
			else
			{
				s_r.setRect(e.X, e.Y);
				Point P = new Point(e.X, e.Y);
				// A click within 4 pixels of the first vertex ends the polygon without adding a
				// point. With first at (20,20), a click at (22,22) is about 2.83 away, so the
				// shape closes.
				if (status.Mode == Action.Poligon)
				{
					if (!start)
					{
						start = true;
						first = P;
						GrpObj gr0 = new GrpObj();
						gr0.setColor(this.button4.BackColor, this.button1.BackColor);
						g_l.addObj(gr0);
						g_l.addPoint(P);
					}
					else if (dist(first, P) < 4) start = false;
					else g_l.addPoint(P);
				}
				if (status.Mode == Action.CenterPoint)
				{
					centerPoint = P;
					g_l.selectionCenterPoint(centerPoint);
				}
				if (status.Mode == Action.MovePoligon)
				{
					// Applies the same offset that MouseMove showed as a preview, then drops the
					// preview.
					g_l.moveSelected(e.X - glbStpoint.X, e.Y - glbStpoint.Y);
					moving_g_l.Clear();
				}
				if (status.Mode == Action.MovePoints)
				{
					g_l.moveSelectedPoints(e.X - glbStpoint.X, e.Y - glbStpoint.Y);
					moving_g_l.Clear();
				}
			}
			mouse.LeftDown = false;
			mouse.RightDown = false;
			// Called after every release so the list box shows selection changes.
			this.listRefresh();
			redraw();
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			redraw();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			redraw();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Matrix matr = new Matrix();
			matr.Translate(5,0);
			redraw();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Matrix matr = new Matrix();
			matr.Rotate(45);
			redraw();
		}

		/// <summary>
		/// Picks the edge colour for new polygons and also applies it to any current selection.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = this.button4.BackColor;
			if (colorDialog1.ShowDialog(this) != DialogResult.OK) return;
			this.button4.BackColor = colorDialog1.Color;
			if (g_l.almostOneSelected) g_l.selectionColor(colorDialog1.Color);
			redraw();
		}

		private void canvas_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
							
		}

		/// <summary>
		/// Dispatches on the button's Tag string, not its position. Toolbar actions redraw and
		/// refresh the list box afterwards.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag.Equals("0")) g_l.rmSelected();
			if (e.Button.Tag.Equals("1")) vertex = !vertex;
			if (e.Button.Tag.Equals("2")) filled = !filled;
			// status.GlbCp serves as the clipboard; copy stores the list of selected objects
			// there.
			if (e.Button.Tag.Equals("3")) status.GlbCp.list = g_l.getSelectedList();
			if (e.Button.Tag.Equals("4")) 
			{
				// Paste clears the selection, shifts each clipboard object by (10,10), adds it and
				// selects it. The clipboard is then reloaded from the new selection, so the next
				// paste starts from what was just pasted.
				g_l.undoSelection();
				Matrix matr = new Matrix();
				matr.Translate(10,10);
				if (status.GlbCp.list.Count > 0)
				{
					g_l.almostOneSelected =true;
					foreach (GrpObj gr0 in status.GlbCp.list)
					{
						gr0.Transform(matr);
						g_l.list.Add(gr0);
						gr0.selected = true;
					}
				}
				status.GlbCp.list = g_l.getSelectedList();
				matr.Dispose();
			}
			if (e.Button.Tag.Equals("6")) if (this.Saver()){};
			if (e.Button.Tag.Equals("5")) if (this.Loader()){};
			if (e.Button.Tag.Equals("7")) this.g_l.addPoints();
			if (e.Button.Tag.Equals("8")) this.g_l.cutSelectedPoints();
			if (e.Button.Tag.Equals("9")) this.g_l.moveUp();
			if (e.Button.Tag.Equals("10")) this.g_l.Xmirror();
			if (e.Button.Tag.Equals("11")) this.g_l.Ymirror();
			redraw();
			this.listRefresh();
		}

		private void canvas_Resize(object sender, System.EventArgs e)
		{
			// Keeps panel1 at a fixed top-left and sizes it from the form, then gives myMouse the
			// new bounds.
			panel1.Top = 120;
			panel1.Left = 1;
			panel1.Width = this.Width - 60; 
			panel1.Height  = this.Height -100;
			mouse.setRange(new Point(panel1.Left,panel1.Top), new Point(panel1.Right,panel1.Bottom));
		}



		/// <summary>
		/// Centre colour for gradients: used for new polygons and applied to the current selection.
		/// </summary>
		private void button1_Click1(object sender, System.EventArgs e)
		{
			colorDialog1.Color = this.button1.BackColor;
			if (colorDialog1.ShowDialog(this) != DialogResult.OK) return;
			this.button1.BackColor = colorDialog1.Color;
			if (g_l.almostOneSelected) g_l.selectionCenterColor(colorDialog1.Color);
			redraw();
		}

		private void button2_Click1(object sender, System.EventArgs e)
		{
			// Scales by 0.9 about centerPoint. With the Matrix default prepend order, points are
			// first moved by minus the pivot, then scaled, then moved back. Pivot (100,100) and
			// point (200,100) give (190,100).
			Matrix matr = new Matrix();
			if (g_l.almostOneSelected)
			{
				matr.Translate(this.centerPoint.X, this.centerPoint.Y);
				float c = 0.9f;
				matr.Scale(c,c);
				matr.Translate(-this.centerPoint.X, -this.centerPoint.Y);
				this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			Matrix matr = new Matrix();
			if (g_l.almostOneSelected)
			{
				// Rotates the selection 90 degrees about centerPoint.
				matr.RotateAt(90, centerPoint);
				this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		private void button3_Click1(object sender, System.EventArgs e)
		{
			Matrix matr = new Matrix();
			if (g_l.almostOneSelected)
			{
				matr.Translate(this.centerPoint.X, this.centerPoint.Y);
				float c = 0.9f;
				// Same pivot pattern, shrinking only X.
				matr.Scale(c,1);
				matr.Translate(-this.centerPoint.X, -this.centerPoint.Y);
				this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			Matrix matr = new Matrix();
			if (g_l.almostOneSelected)
			{
				matr.Translate(this.centerPoint.X, this.centerPoint.Y);
				float c = 0.9f;
				// Same pivot pattern, shrinking only Y.
				matr.Scale(1,c);
				matr.Translate(-this.centerPoint.X, -this.centerPoint.Y);
				this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		/// <summary>
		/// Copies the list box selection onto the polygons by index. selectedObj ends up as the
		/// last selected polygon, and almostOneSelected is set only when some item is selected.
		/// </summary>
		private void listBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int indx =0;
			foreach(GrpObj gr0 in g_l.list)
			{
				if (listBox1.GetSelected(indx) == true)
				{
					gr0.selected = true;
					g_l.almostOneSelected = true;
					this.g_l.selectedObj = gr0;
				}
				else gr0.selected = false;
				indx ++;
			}
			this.redraw();
		}



		/// <summary>
		/// Reads a whole Anim with BinaryFormatter, with GrpBinder as the binder that resolves
		/// types. g_l is then pointed at anim.Ori, so editing and frames share the loaded data. A
		/// cancelled dialog returns false; any exception is shown in a message box and also returns
		/// false.
		/// </summary>
		public bool Loader()
		{
			try
			{
				System.IO.Stream myStream;
				OpenFileDialog  openFileDialog1 = new OpenFileDialog() ;
				openFileDialog1.DefaultExt = "anim";
			
				if  (openFileDialog1.ShowDialog()  == DialogResult .OK)
					if ((myStream = openFileDialog1.OpenFile())  != null )
					using (myStream)
					{
						BinaryFormatter  bf = new BinaryFormatter();
						bf.Binder = new GrpBinder();
						this.anim = ((Anim)(bf.Deserialize(myStream)));
						g_l = ((ExtGrpLst)anim.Ori);
					
						myStream.Close();
						return true;
					};
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); };
			return false;
		}

		/// <summary>
		/// Writes the whole anim object, frames included, with BinaryFormatter. It returns true
		/// only after a successful write.
		/// </summary>
		public bool Saver()
		{
			try
			{
				System.IO.Stream myStream;
				SaveFileDialog saveFileDialog1 = new  SaveFileDialog();
				saveFileDialog1.DefaultExt = "anim";
			
				if  (saveFileDialog1.ShowDialog()  == DialogResult .OK)
					if ((myStream = saveFileDialog1.OpenFile())  != null )
					using (myStream)
					{
						BinaryFormatter  bf = new BinaryFormatter();
						bf.Serialize( myStream , anim );
						
						myStream.Close();
						return true;
					};
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); };
			return false;
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.startAngle)
			{
				anglePoint.X = e.X;
				anglePoint.Y = e.Y;
				Point center = new Point(this.pictureBox1.Width/2, this.pictureBox1.Height/2);
				// d is the cursor's horizontal offset from the centre; c is worked out the same
				// way from anglePoint.Y.
				float d = anglePoint.X-center.X;
				float c = anglePoint.Y-center.X;
				float angle=0, res2 =0, res =0;
				// A base angle is chosen by sign case and the absolute arctangent of the offset
				// ratio is added. For d=10 and c=10 the result is 90+45=135. For d=10 and c=0 the
				// last branch runs: atan(10/0) is atan of infinity, 90, so the result is 90.
				if (d > 0  &c >0) { angle= 90; res2 = Math.Abs((float)(Math.Atan(c/d)*180/Math.PI)); }
				else if (d <= 0  &c >= 0) {angle= 180; res2 = Math.Abs((float)(Math.Atan(d/c)*180/Math.PI));}
				else if (d < 0  &c < 0) {angle= 270; res2 = Math.Abs((float)(Math.Atan(c/d)*180/Math.PI));}
				else { angle= 0; res2 = Math.Abs((float)(Math.Atan(d/c)*180/Math.PI));}
				res = angle + res2;

				if (g_l.almostOneSelected)
				{
					Matrix matr = new Matrix();
					// Only a preview: rotated copies go to moving_g_l and g_l is left unchanged.
					matr.RotateAt(res, centerPoint);
					this.moving_g_l.Clear();
					this.moving_g_l.list = g_l.getSelectedTarsformedList(matr);
					matr.Dispose();
					redraw();
				}
				this.redrawCtr1();
			}
		}

		private void pictureBox2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.startSize)
			{
				sizePoint.X = e.X;
				sizePoint.Y = e.Y;
				// Scale is twice the cursor position over the box size. In a 48-wide box, X=36
				// gives 1.5, X=24 gives 1 and X=12 gives 0.5.
				float cx = (float)2*sizePoint.X/this.pictureBox2.Width;
				float cy = (float)2*sizePoint.Y/this.pictureBox2.Height;
				if (g_l.almostOneSelected)
				{
					Matrix matr = new Matrix();
					matr.Translate(this.centerPoint.X, this.centerPoint.Y);
					matr.Scale(cx,cy);
					matr.Translate(-this.centerPoint.X, -this.centerPoint.Y);
					this.moving_g_l.Clear();
					this.moving_g_l.list = g_l.getSelectedTarsformedList(matr);
					matr.Dispose();
					redraw();
				}
				this.redrawCtr2();
			}
		}

		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Starts a rotation drag and shows the dial at the press point.
			this.startAngle = true;
			anglePoint.X = e.X;
			anglePoint.Y = e.Y;
			this.redrawCtr1();
		}

		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.startAngle = false;
			this.moving_g_l.Clear();
			// Recomputes the angle from the last anglePoint stored by MouseMove, not from the
			// release position.
			Point center = new Point(this.pictureBox1.Width/2, this.pictureBox1.Height/2);
			float d = anglePoint.X-center.X;
			float c = anglePoint.Y-center.X;
			float angle=0, res2 =0, res =0;
			if (d > 0  &c >0) { angle= 90; res2 = Math.Abs((float)(Math.Atan(c/d)*180/Math.PI)); }
			else if (d <= 0  &c >= 0) {angle= 180; res2 = Math.Abs((float)(Math.Atan(d/c)*180/Math.PI));}
			else if (d < 0  &c < 0) {angle= 270; res2 = Math.Abs((float)(Math.Atan(c/d)*180/Math.PI));}
			else { angle= 0; res2 = Math.Abs((float)(Math.Atan(d/c)*180/Math.PI));}
			res = angle + res2;
			Matrix matr = new Matrix();
			if (g_l.almostOneSelected)
			{
				matr.RotateAt(res, centerPoint);
				// With "all frames" checked the rotation goes to every stored frame through anim,
				// then the current frame is reloaded into g_l. Otherwise only g_l changes.
				if (this.checkBox1.Checked)
				{
					this.anim.allTransform(matr);
					this.getFrame();

				}
				else this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		private void pictureBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Starts a zoom drag and draws the crosshair at the press point.
			this.startSize = true;
			sizePoint.X = e.X;
			sizePoint.Y = e.Y;
			this.redrawCtr2();
		
		}

		private void pictureBox2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.moving_g_l.Clear();
			this.startSize = false;
			float cx = (float)2*sizePoint.X/this.pictureBox2.Width;
			float cy = (float)2*sizePoint.Y/this.pictureBox2.Height;
			Matrix matr = new Matrix();
				
			if (g_l.almostOneSelected)
			{
				matr.Translate(this.centerPoint.X, this.centerPoint.Y);
				matr.Scale(cx,cy);
				matr.Translate(-this.centerPoint.X, -this.centerPoint.Y);
				// Same choice as for rotation: every frame, with the current one reloaded, or only
				// g_l.
				if (this.checkBox1.Checked)
				{
					this.anim.allTransform(matr);
					this.getFrame();

				}
				else this.g_l.Transform(matr);
			}
			matr.Dispose();
			redraw();
		}

		private void button2_Click2(object sender, System.EventArgs e)
		{
			g_l.moveUp();
			this.redraw();
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void numericUpDown1_Click1(object sender, System.EventArgs e)
		{
			this.getFrame();
		}

		/// <summary>
		/// Stores a copy of g_l as the current frame and steps to the next one. Changing Value also
		/// raises ValueChanged, which calls getFrame. If the next frame is empty, g_l keeps the
		/// stored drawing as the starting point for that frame.
		/// </summary>
		private void button3_Click3(object sender, System.EventArgs e)
		{
			GrpLst l = new GrpLst();
			l.list = this.g_l.CopyList();
			this.anim.setFrame((int)numericUpDown1.Value,l);
			if (numericUpDown1.Value < numericUpDown1.Maximum) 
			
			{
				numericUpDown1.Value ++;
				this.getFrame();
			}
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			this.getFrame();
		}

		private void button5_Click1(object sender, System.EventArgs e)
		{
			// Opens the playback window beside this one under the same MDI parent and hands it
			// this editor's anim.
			animate MdiChild = new animate();
			MdiChild.MdiParent = this.MdiParent;
			MdiChild.anim = this.anim;
			MdiChild.Show();
		}

		private void animator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.g_l.Clear();
			this.anim.Clear();
			this.moving_g_l.Clear();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking "all frames" selects every polygon, since the transforms apply only when
			// something is selected.
			if (this.checkBox1.Checked) this.g_l.selectAll();
		}

		/// <summary>
		/// Replaces g_l's contents with a copy of the frame for the spinner's value, so later edits
		/// don't change the stored frame. A null frame leaves g_l and the display unchanged.
		/// </summary>
		private void getFrame()
		{
			GrpLst l = (this.anim.getFrame((int)this.numericUpDown1.Value));
			if (l != null)
			{
				this.g_l.list = l.CopyList();
				this.redraw();
			}

		}
	}
}
