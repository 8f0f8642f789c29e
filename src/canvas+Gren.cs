/*
 * A polygon frame editor. The left mouse button on panel1 is routed by status.Mode to draw
 * polygons, add rectangles, set the centre point, or drag selected points or polygons. Drag
 * previews are held in moving_g_l, and g_l changes only on mouse-up. The right mouse button drags
 * one vertex of g_l.selectedObj. Two small picture boxes act as rotation and zoom dials about
 * centerPoint. Each change takes an undo snapshot through u_b.add2Buff first, and redraw composes
 * everything off-screen and keeps the result for image export. status must be assigned before the
 * panel handlers run, because they read status.Mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;



namespace _2dGrph
{
	[Serializable()]  
	public partial class canvas : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Rubber-band rectangle. It starts at mouse-down, its p2 follows the mouse, and it is
		/// finished at mouse-up.
		/// </summary>
		private SelectRect s_r;
		public _2dGrph.ExtGrpLst g_l;
		/// <summary>
		/// Preview copies of the objects being moved, rotated or scaled. redraw draws them over
		/// g_l, and they are cleared whenever a drag is committed or restarted.
		/// </summary>
		public _2dGrph.GrpLst moving_g_l;
		public Status status;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button button4;
        /// <summary>
        /// True while a polygon is being drawn point by point, between its first click and the
        /// click that closes it.
        /// </summary>
        private bool start;
        /// <summary>
        /// Set at right mouse-down when a vertex of the selected object lies under the cursor, and
        /// cleared at right mouse-up.
        /// </summary>
        private bool nomove;
        private Point first;
        private _2dGrph.GrpObj pubO;
        /// <summary>
        /// Current target of a right-button vertex drag, updated on each mouse move.
        /// </summary>
        private PointF pubP;
        /// <summary>
        /// Vertex position at the start of the right-button drag, passed to movPoint1 with pubP at
        /// mouse-up.
        /// </summary>
        private PointF pubP1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Left mouse-down position. Each move and mouse-up computes its drag offset from it.
        /// </summary>
        private Point glbStpoint;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Rebuilt on every redraw from each polygon that has at least three points.
        /// </summary>
        private GraphicsPath gr_pthGlb;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        private System.Windows.Forms.ToolBarButton toolBarButton7;
        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Pivot for rotation and scaling, shown in redraw as a red circle.
        /// </summary>
        public Point centerPoint;
        /// <summary>
        /// Last mouse position on the rotation dial (pictureBox1), in that box's coordinates.
        /// </summary>
        public Point anglePoint;
        public Point sizePoint;
        private UndoBuffer u_b;
        /// <summary>
        /// Last composed frame bitmap. redraw disposes the previous one before storing a new one,
        /// and "save image" exports a clone of it.
        /// </summary>
        private Image saveImg;
        public Bitmap loadImg;
        public bool loadImage;
        public bool visibleImage;
        public bool startAngle;
        public bool startSize;
        private bool vertex;
        private bool filled;
        private ToolBarButton toolBarButton8;
        private ToolBarButton toolBarButton9;
        private ToolBarButton toolBarButton10;
        private ToolBarButton toolBarButton11;
        private ToolBarButton toolBarButton12;
        private ToolBarButton toolBarButton13;
        private ToolBarButton toolBarButton14;
        private ToolBarButton toolBarButton15;
        private ToolBarButton toolBarButton16;

		public canvas()
		{
			// InitializeComponent must run first, because SelectRect receives this form and the
			// handlers it wires need the fields below.
			InitializeComponent();
			s_r = new SelectRect(this);
			g_l = new ExtGrpLst();
			moving_g_l = new GrpLst();
			u_b = new UndoBuffer(10);
			gr_pthGlb = new GraphicsPath();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );			
		}

		/// <summary>
		/// Draws the rotation dial: a blue centre dot, plus a line to anglePoint when its X is not
		/// negative. The dial is built on a temporary bitmap and copied to the box in one call,
		/// then the main canvas is redrawn.
		/// </summary>
		public void redrawCtr1()
		{
			Graphics g = this.pictureBox1.CreateGraphics();
			Bitmap ctrB = new Bitmap(pictureBox1.Width,pictureBox1.Height);
			Graphics ctrgr = Graphics.FromImage(ctrB);
			ctrgr.Clear(pictureBox1.BackColor);
			Point ctrP;
			ctrP = new Point(ctrB.Width/2,ctrB.Height/2);
			ctrgr.DrawEllipse(Pens.Blue,ctrP.X-2,ctrP.Y-2,4,4);
			if(anglePoint.X >= 0)
				ctrgr.DrawLine(Pens.Black,ctrP.X,ctrP.Y,anglePoint.X,anglePoint.Y);

			g.DrawImageUnscaled(ctrB,0,0);
			ctrgr.Dispose();
			ctrB.Dispose();
			g.Dispose();
			redraw();
		}

		/// <summary>
		/// Draws the zoom dial: blue axes through the box centre, plus black crosshairs through
		/// sizePoint when its X is not negative. It then redraws the canvas as well.
		/// </summary>
		public void redrawCtr2()
		{
			Graphics g = this.pictureBox2.CreateGraphics();
			Bitmap ctrB = new Bitmap(pictureBox2.Width,pictureBox2.Height);
			Graphics ctrgr = Graphics.FromImage(ctrB);
			ctrgr.Clear(pictureBox2.BackColor);
			Point ctrP;
			ctrP = new Point(ctrB.Width/2,ctrB.Height/2);
			ctrgr.DrawLine(Pens.Blue,ctrP.X,0,ctrP.X,ctrB.Height);
			ctrgr.DrawLine(Pens.Blue,0,ctrP.Y,ctrB.Width,ctrP.Y);
			if(sizePoint.X >= 0)			
			{
				ctrgr.DrawLine(Pens.Black,sizePoint.X,0,sizePoint.X,ctrB.Height);
				ctrgr.DrawLine(Pens.Black,0,sizePoint.Y,ctrB.Width,sizePoint.Y);
			}
			g.DrawImageUnscaled(ctrB,0,0);
			ctrgr.Dispose();
			ctrB.Dispose();
			g.Dispose();
			redraw();
		}

        /// <summary>
        /// Composes the whole canvas on an off-screen bitmap and blits it, so the panel never shows
        /// a half-drawn frame. Drawing order, bottom to top: background, background image,
        /// selection rectangle, committed objects, previews, polygon-start marker, centre marker.
        /// </summary>
        public void redraw()
        {

            Graphics g = this.panel1.CreateGraphics();
            Bitmap b = new Bitmap(panel1.Width, panel1.Height);
            Graphics gr = Graphics.FromImage(b);
            gr.Clear(panel1.BackColor);
            gr_pthGlb.Reset();
            
            //image insert
            if (loadImage && visibleImage)
                gr.DrawImage(loadImg, 0, 0);

            // The four lines join p1 and p2 in any drag direction, because each corner takes its
            // coordinates directly from the two points.
            if (s_r.visible)
            {
                gr.DrawLine(Pens.Black, s_r.p1.X, s_r.p1.Y, s_r.p1.X, s_r.p2.Y);
                gr.DrawLine(Pens.Black, s_r.p1.X, s_r.p2.Y, s_r.p2.X, s_r.p2.Y);
                gr.DrawLine(Pens.Black, s_r.p2.X, s_r.p2.Y, s_r.p2.X, s_r.p1.Y);
                gr.DrawLine(Pens.Black, s_r.p2.X, s_r.p1.Y, s_r.p1.X, s_r.p1.Y);
            }

            foreach (GrpObj o in g_l.list)
            {
                // T copies the point list into an array because DrawPolygon and AddPolygon take
                // arrays. i is the vertex index matched against pointsSelected.
                PointF[] T = new PointF[o.pointList.Count];
                int i = 0;
                foreach (PointF E in o.pointList)
                {
                    T[i] = E;
                    if (vertex)
                    {
                        gr.DrawEllipse(Pens.Black, E.X - 3, E.Y - 3, 6, 6);
                        // With vertices shown, a point of a selected object whose index appears in
                        // pointsSelected is filled red over its black circle.
                        if (o.selected)
                            foreach (int index in o.pointsSelected)
                                if (index == i)
                                {
                                    Brush d = Brushes.Red;
                                    gr.FillEllipse(d, E.X - 3, E.Y - 3, 6, 6);
                                }
                    }
                    i++;
                }
                // A single point draws no outline. Two points draw a line, and only three or more
                // get a path, fill and selection styling.
                if (o.pointList.Count > 1)
                {
                    using (Pen p = new Pen(o.color, 1)) gr.DrawPolygon(p, T);
                    if (o.pointList.Count > 2)
                    {
                        //filled
                        GraphicsPath g_pth = new GraphicsPath();
                        gr_pthGlb.AddPolygon(T);
                        g_pth.AddPolygon(T);
                        if (filled)                       
                        {
                            GraphicsPath filled_g_pth = new GraphicsPath();
                            filled_g_pth.AddPolygon(T);

                            // The gradient runs from centerColor at the object's own centerPoint
                            // out to its outline color at the edge.
                            PathGradientBrush pgb = new PathGradientBrush(filled_g_pth);
                            pgb.CenterPoint = new Point(o.centerPoint.X,o.centerPoint.Y);
                            pgb.CenterColor = o.centerColor;
                            pgb.SetSigmaBellShape(1);
                            pgb.SetBlendTriangularShape(1);
                            pgb.SurroundColors = new Color[] { o.color };

                            gr.FillPolygon(pgb, T);
                            pgb.Dispose();
                            filled_g_pth.Dispose();
                        }

                        Pen pen = new Pen(o.color, 1);
                        // Selected objects are outlined in black at width 2 instead of their own
                        // color.
                        if (o.selected)
                        {
                            pen.Color = Color.Black;
                            pen.Width = 2;
                        }
                        gr.DrawPath(pen, g_pth);
                        pen.Dispose();
                        if (vertex && o.selected)
                            using (Pen p = new Pen(Color.Black, 3)) gr.DrawEllipse(p, o.centerPoint.X - 3, o.centerPoint.Y - 3, 6, 6);

                        g_pth.Dispose();
                    }
                }
            }

            foreach (GrpObj o in moving_g_l.list)
            {
                PointF[] T = new PointF[o.pointList.Count];
                int i = 0;
                foreach (PointF E in o.pointList)
                {
                    T[i] = E;
                    if (vertex)
                        gr.DrawEllipse(Pens.Black, E.X - 3, E.Y - 3, 6, 6);
                    i++;
                }
                // Previews are outlines only, never filled.
                if (o.pointList.Count > 1)
                    using (Pen p = new Pen(o.color, 1)) gr.DrawPolygon(p, T);
            }

            if (start)
                gr.DrawEllipse(Pens.Blue, first.X - 4, first.Y - 4, 8, 8);


            if (saveImg != null)
                saveImg.Dispose();
            // saveImg holds the same bitmap b, so the red centre marker drawn next also appears in
            // an exported image. b is not disposed here for that reason.
            saveImg = b;
            using (Pen p = new Pen(Color.Red, 2)) gr.DrawEllipse(p, centerPoint.X - 3, centerPoint.Y - 3, 6, 6);
            g.DrawImageUnscaled(b, 0, 0);
            gr.Dispose();
            g.Dispose();


        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated layout. Toolbar buttons carry string Tags "0" to "15", and
		/// toolBar1_ButtonClick dispatches on those Tags, so changing a Tag changes what the button
		/// does.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(canvas));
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
            this.toolBarButton13 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton15 = new System.Windows.Forms.ToolBarButton();
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toolBarButton16 = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Location = new System.Drawing.Point(8, 104);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 248);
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
            this.toolBarButton12,
            this.toolBarButton13,
            this.toolBarButton14,
            this.toolBarButton15,
            this.toolBarButton16});
            this.toolBar1.ButtonSize = new System.Drawing.Size(22, 22);
            this.toolBar1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(512, 28);
            this.toolBar1.TabIndex = 5;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 6;
            this.toolBarButton1.Tag = "0";
            this.toolBarButton1.ToolTipText = "Cut";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.ImageIndex = 1;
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
            this.toolBarButton6.ImageIndex = 2;
            this.toolBarButton6.Tag = "5";
            this.toolBarButton6.ToolTipText = "Open farme";
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.ImageIndex = 3;
            this.toolBarButton7.Tag = "6";
            this.toolBarButton7.ToolTipText = "Save frame";
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.ImageIndex = 5;
            this.toolBarButton8.Tag = "7";
            this.toolBarButton8.ToolTipText = "Add point(s)";
            // 
            // toolBarButton9
            // 
            this.toolBarButton9.ImageIndex = 4;
            this.toolBarButton9.Tag = "8";
            this.toolBarButton9.ToolTipText = "Cut selected point(s)";
            // 
            // toolBarButton10
            // 
            this.toolBarButton10.ImageIndex = 10;
            this.toolBarButton10.Tag = "9";
            this.toolBarButton10.ToolTipText = "Move to top";
            // 
            // toolBarButton11
            // 
            this.toolBarButton11.ImageIndex = 12;
            this.toolBarButton11.Tag = "10";
            this.toolBarButton11.ToolTipText = "X mirror";
            // 
            // toolBarButton12
            // 
            this.toolBarButton12.ImageIndex = 11;
            this.toolBarButton12.Tag = "11";
            this.toolBarButton12.ToolTipText = "Y mirror";
            // 
            // toolBarButton13
            // 
            this.toolBarButton13.ImageIndex = 13;
            this.toolBarButton13.Tag = "12";
            this.toolBarButton13.ToolTipText = "Undo";
            // 
            // toolBarButton14
            // 
            this.toolBarButton14.ImageIndex = 14;
            this.toolBarButton14.Tag = "13";
            this.toolBarButton14.ToolTipText = "Save Image";
            // 
            // toolBarButton15
            // 
            this.toolBarButton15.ImageIndex = 15;
            this.toolBarButton15.Tag = "14";
            this.toolBarButton15.ToolTipText = "Load background  image";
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
            this.listBox1.Location = new System.Drawing.Point(512, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.Size = new System.Drawing.Size(48, 390);
            this.listBox1.TabIndex = 15;
            this.listBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseUp);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pictureBox1.Location = new System.Drawing.Point(152, 32);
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
            this.pictureBox2.Location = new System.Drawing.Point(248, 32);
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
            this.label1.Location = new System.Drawing.Point(96, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "Rotation:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(208, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 19;
            this.label2.Text = "Zoom:";
            // 
            // toolBarButton16
            // 
            this.toolBarButton16.ImageIndex = 16;
            this.toolBarButton16.Tag = "15";
            this.toolBarButton16.ToolTipText = "Show background";
            // 
            // canvas
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(560, 392);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.panel1);
            this.Name = "canvas";
            this.Text = "Frame editor";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.canvas_KeyDown);
            this.Resize += new System.EventHandler(this.canvas_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.canvas_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.canvas_KeyPress);
            this.Load += new System.EventHandler(this.canvas_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Handles a finished selection rectangle. In Select mode it selects by the rectangle. In
		/// Rect mode it snapshots for undo, then adds an object with the corners top-left,
		/// top-right, bottom-right and bottom-left. For a drag from (10,20) to (50,60) that gives
		/// (10,20), (50,20), (50,60), (10,60).
		/// </summary>
		public void OnselectRect(Object sender, selectRectEventArgs e)
		{
			if(status.Mode == Action.Select)
				g_l.selection(s_r.getRect());
			if(status.Mode == Action.Rect)
			{
				Rectangle r = s_r.getRect();
				u_b.add2Buff(g_l);
				GrpObj o = new GrpObj();
				// The outline color comes from button4 and the fill centre color from button1.
				o.setColor(button4.BackColor,button1.BackColor);
				g_l.addObj(o);
				g_l.addPoint(new Point(r.Left,r.Top));
				g_l.addPoint(new Point(r.Right,r.Top));
				g_l.addPoint(new Point(r.Right,r.Bottom));
				g_l.addPoint(new Point(r.Left,r.Bottom));
			}
		}

		/// <summary>
		/// Rebuilds the list box so that item i is object i of g_l, and reselects the items whose
		/// objects are selected.
		/// </summary>
		private void listRefresh()
		{			
			listBox1.Items.Clear() ;
			listBox1.ClearSelected();
			if(g_l.list.Count>0)
			{
				int i=0;
				foreach(GrpObj O in g_l.list)
				{
					listBox1.Items.Add(i);					
					if(O.selected)
						listBox1.SetSelected(i,true);
					i++;
				}
			}
		}

		/// <summary>
		/// Euclidean distance. For (0,0) to (3,4) it returns 5.
		/// </summary>
		private float dist(Point S,Point F)
		{
			return (float)Math.Sqrt(Math.Pow((F.Y-S.Y),2)+Math.Pow((F.X-S.X),2));
		}
    
		//overload
		private float dist(PointF S,PointF F)
		{
			return (float)Math.Sqrt(Math.Pow((F.Y-S.Y),2)+Math.Pow((F.X-S.X),2));
		}

		/// <summary>
		/// A right-button move only retargets the vertex drag. A left-button move builds a preview
		/// for the current mode, or stretches the rubber band when no move mode applies.
		/// </summary>
		private void panel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				if(this.nomove)
				{
                    pubP.X = e.X;
                    pubP.Y = e.Y;
				}
			}
			else
			{
				if(status.Mode == Action.MovePoints && s_r.drawing)
				{
					moving_g_l.Clear();
					// The preview offset is relative to mouse-down. A press at (100,100) followed
					// by a move to (110,95) previews a shift of (10,-5).
					moving_g_l.list = g_l.getSelectedPointMovedList(e.X-glbStpoint.X,e.Y-glbStpoint.Y);	
				}
				else
					if(status.Mode == Action.MovePoligon && s_r.drawing)
					{
						moving_g_l.Clear();
						moving_g_l.list = g_l.getSelectedTarsformedList(e.X-glbStpoint.X,e.Y-glbStpoint.Y);
					}
					else
						if(s_r.drawing)
						{
							s_r.p2.X = e.X;
							s_r.p2.Y = e.Y;
						}
			}
			redraw();
		}

		/// <summary>
		/// A right-click within 3 pixels of a vertex of the selected object arms the vertex drag.
		/// If several vertices are that close, the last one in the list wins.
		/// </summary>
		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				if(g_l.selectedObj != null)
				{
					this.nomove= false;
					foreach(PointF p in g_l.selectedObj.pointList)
					{
						PointF ff = new PointF (e.X,e.Y); 
						if(this.dist(ff,p) < 3)
						{							
							pubP = p;
							pubP1 = p;
							this.nomove=true;
						}
					}
				}
				else
					this.nomove=false;
			}
			else
			{
				glbStpoint.X = e.X;
				glbStpoint.Y = e.Y;
				// A left press restarts the rubber band at the cursor and drops any stale preview
				// from an earlier drag.
				s_r.resetRect(e.X,e.Y);
				if(status.Mode == Action.MovePoligon && g_l.almostOneSelected)
					moving_g_l.Clear();
				if(status.Mode == Action.MovePoints && g_l.almostOneSelected)
					moving_g_l.Clear();
				
			}
		}		

		/// <summary>
		/// Mouse-up commits whatever the press and moves prepared. It then rebuilds the list box
		/// and redraws in every case.
		/// </summary>
		private void panel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				if(this.nomove)
				{
					// The snapshot is taken before movPoint1 so that undo restores the earlier
					// vertex position.
					u_b.add2Buff(g_l);
					g_l.selectedObj.movPoint1(pubP1,pubP);
				}
				this.nomove = false;
			}
			else
			{
				s_r.setRect(e.X,e.Y);
				Point p = new Point(e.X,e.Y);
				if(status.Mode == Action.Poligon)
				{
					// The first click starts a new object. Later clicks add points, and a click
					// within 4 pixels of the first point ends the polygon without adding a point.
					if(!start)
					{
						start = true;
						first = p;
						GrpObj o = new GrpObj();
						o.setColor(button4.BackColor,button1.BackColor);
						g_l.addObj(o);
						g_l.addPoint(p);
					}
					else
						if(dist(first,p) < 4)
							start = false;
						else
							g_l.addPoint(p);
				}
				if(status.Mode == Action.CenterPoint)
				{
					centerPoint = p;
					g_l.selectionCenterPoint(centerPoint);
				}
				if(status.Mode == Action.MovePoligon)
				{
					// Commits the same offset the mouse-move preview used, measured from
					// glbStpoint, then discards the preview.
					u_b.add2Buff(g_l);
					g_l.moveSelected(e.X-glbStpoint.X,e.Y-glbStpoint.Y);
					moving_g_l.Clear();
				}
				if(status.Mode == Action.MovePoints)
				{
					u_b.add2Buff(g_l);
					g_l.moveSelectedPoints(e.X-glbStpoint.X,e.Y-glbStpoint.Y);
					moving_g_l.Clear();
				}
			}
			listRefresh();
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
			Matrix mtx = new Matrix();
			
			mtx.Translate(5,0);
			
			redraw();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Matrix mtx = new Matrix();
			
			mtx.Rotate(45);
			
			redraw();
		}

		/// <summary>
		/// Picks the outline color. Cancel leaves everything unchanged. OK updates the button, and
		/// recolors the selection after an undo snapshot if anything is selected.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = button4.BackColor;
			if(colorDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			button4.BackColor = colorDialog1.Color;
			if(g_l.almostOneSelected)
			{
				u_b.add2Buff(g_l);
				g_l.selectionColor(colorDialog1.Color);
			}
			redraw();

		}

		private void canvas_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//key pressing funct				
			char W = e.KeyChar;
			switch(W)
			{
				case 'A':
                    
					break;
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each Tag test is independent. After any button the canvas is redrawn, and then the
			// list box is rebuilt.
			if(e.Button.Tag.Equals("0")) //cut
							{
				u_b.add2Buff(g_l);
				g_l.rmSelected();
			}
			if(e.Button.Tag.Equals("1")) //vertex
				vertex = !vertex;
			if(e.Button.Tag.Equals("2")) //filled
				filled = !filled;
			if(e.Button.Tag.Equals("3")) //copy
			{
				// Copy only stores the selection list in the shared clipboard held by status.
				status.GlbCp.list = g_l.getSelectedList();
			}
			if(e.Button.Tag.Equals("4")) //paste
			{
				// Paste clears the current selection and snapshots for undo. It then shifts each
				// clipboard object by (10,10), appends it to g_l and marks it selected.
				g_l.undoSelection();
				Matrix mtx = new Matrix();
				mtx.Translate(10,10);
				u_b.add2Buff(g_l);
				if(status.GlbCp.list.Count>0)
				{
					g_l.almostOneSelected = true;
					foreach(GrpObj O in status.GlbCp.list)
					{
						O.Transform(mtx);
						g_l.list.Add(O);
						O.selected = true;
					}
				}
				// The clipboard is then replaced with getSelectedList()'s result, so the next
				// paste starts from that list.
				status.GlbCp.list = g_l.getSelectedList();
				mtx.Dispose();
			}
			if(e.Button.Tag.Equals("6")) // save frame
			{
				if(this.Saver())
				{}
			}
			if(e.Button.Tag.Equals("5")) // open frame
			{
				if(this.Loader())
				{}
			}
			if(e.Button.Tag.Equals("7")) //add point
			{
				u_b.add2Buff(g_l);
				g_l.addPoints();
			}
			if(e.Button.Tag.Equals("8")) //cut point
			{
				u_b.add2Buff(g_l);
				g_l.cutSelectedPoints();				
			}
			if(e.Button.Tag.Equals("9")) //move up
			{
				g_l.moveUp();
			}
			if(e.Button.Tag.Equals("10")) //X mirror
			{
				u_b.add2Buff(g_l);
				g_l.Xmirror();
			}
			if(e.Button.Tag.Equals("11")) //Y mirror
			{
				u_b.add2Buff(g_l);
				g_l.Ymirror();
			}
			if(e.Button.Tag.Equals("12")) // undo
			{
				// Undo swaps in the buffered list only when the buffer reports content and returns
				// non-null.
				if(u_b.almostOne)
				{
					ExtGrpLst T;
					T = u_b.getBuff();
					if(T != null)
						g_l = T;
				}
			}
			if(e.Button.Tag.Equals("13")) // save image
			{
				if(saveImg != null)
					using(Image img = (Image)saveImg.Clone())
					if(imgSaver(img))
					{}
			}
			if(e.Button.Tag.Equals("14")) // load image
			{
				string str =imgLoader();
				if(str != null)
				{
					try
					{
						// A file that cannot be opened as a bitmap is ignored silently, and
						// loadImage keeps its previous value.
						loadImg = new Bitmap(str);
						loadImage = true;										
					}
					catch{}
				}
			}
			if(e.Button.Tag.Equals("15")) // visible image
				this.visibleImage = !this.visibleImage;
			redraw();				
			listRefresh();
		}

		/// <summary>
		/// Keeps the drawing panel at (1,80) and sizes it from the form. A 560x450 form gives a
		/// 500x350 panel.
		/// </summary>
		private void canvas_Resize(object sender, System.EventArgs e)
		{
			panel1.Top = 80;
			panel1.Left = 1;
			panel1.Width = this.Width-60;
			panel1.Height = this.Height-100;
		}

		/// <summary>
		/// Same flow as button4_Click, but for the centre color used by the gradient fill.
		/// </summary>
		private void button1_Click1(object sender, System.EventArgs e)
		{
			colorDialog1.Color = button1.BackColor;
			if(colorDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			button1.BackColor = colorDialog1.Color;
			if(g_l.almostOneSelected)
			{                
				u_b.add2Buff(g_l);
				g_l.selectionCenterColor(colorDialog1.Color);
			}

			redraw();
		}

		/// <summary>
		/// The three matrix steps scale by 0.9 about centerPoint, because Matrix prepends each
		/// operation. With centre (100,100), the point (200,100) becomes (190,100).
		/// </summary>
		private void button2_Click1(object sender, System.EventArgs e)
		{
			
			Matrix mtx = new Matrix();
			if(g_l.almostOneSelected)
			{
				mtx.Translate(centerPoint.X,centerPoint.Y);
				float a=0.9f;
				mtx.Scale(a,a);
				mtx.Translate(-centerPoint.X,-centerPoint.Y);
				g_l.Transform(mtx);			
			}
			mtx.Dispose();
			redraw();
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			Matrix mtx = new Matrix();
			if(g_l.almostOneSelected)
			{
				// Rotates the selection 90 degrees about centerPoint.
				mtx.RotateAt(90,centerPoint);
				g_l.Transform(mtx);
			}
			mtx.Dispose();
			redraw();
		}

		private void button3_Click1(object sender, System.EventArgs e)
		{
			Matrix mtx = new Matrix();
			if(g_l.almostOneSelected)
			{
				mtx.Translate(centerPoint.X,centerPoint.Y);
				float a=0.9f;
				// Scales X by 0.9 about centerPoint and leaves Y unchanged.
				mtx.Scale(a,1);
				mtx.Translate(-centerPoint.X,-centerPoint.Y);
				g_l.Transform(mtx);			
			}
			mtx.Dispose();
			redraw();
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			Matrix mtx = new Matrix();
			if(g_l.almostOneSelected)
			{			
				mtx.Translate(centerPoint.X,centerPoint.Y);
				float a=0.9f;
				// Scales Y by 0.9 about centerPoint and leaves X unchanged.
				mtx.Scale(1,a);
				mtx.Translate(-centerPoint.X,-centerPoint.Y);
				g_l.Transform(mtx);			
			}
			mtx.Dispose();
			redraw();
		}

		/// <summary>
		/// Copies the list box selection back onto the objects by index. selectedObj ends up as the
		/// last selected object, and almostOneSelected is set here but never cleared.
		/// </summary>
		private void listBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int i=0;
			foreach(GrpObj G in g_l.list)
			{
				if(listBox1.GetSelected(i))
				{
					G.selected = true;
					g_l.almostOneSelected = true;
					g_l.selectedObj = G;
				}
				else
					G.selected = false;
				i++;
			}
			redraw();
		}

		/// <summary>
		/// Opens a .frame file and replaces g_l with the deserialized list. Type resolution goes
		/// through GrpBinder. It returns true only on success, and any exception is shown in a
		/// message box.
		/// </summary>
		public bool Loader()
		{
			try
			{
				Stream myStream;
				OpenFileDialog dlg= new OpenFileDialog();

				dlg.DefaultExt = "frame" ;
				dlg.Title      = "Load frame";
				dlg.Filter     = "frame files (*.frame)|*.frame|All files (*.*)|*.*" ;
	
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if((myStream = dlg.OpenFile()) != null)
					using(myStream)
					{
						BinaryFormatter formatter  =
							new BinaryFormatter();
						formatter.Binder = new GrpBinder();
						g_l = (ExtGrpLst)formatter.Deserialize(myStream);
						myStream.Close();
						return true;
					}
				}
			}
			catch(Exception ex){ MessageBox.Show(ex.Message); }
			return false;
		}

		/// <summary>
		/// Serializes all of g_l, selection flags included, to the chosen file. It returns true
		/// only on success and reports errors in a message box.
		/// </summary>
		public bool Saver()
			
		{
			try
			{
				Stream myStream;
				SaveFileDialog dlg= new SaveFileDialog();

				dlg.DefaultExt = "frame" ;
				dlg.Title      = "Save as frame";
				dlg.Filter     = "frame files (*.frame)|*.frame|All files (*.*)|*.*" ;
	
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if((myStream = dlg.OpenFile()) != null)
					using(myStream)
					{
						BinaryFormatter formatter  =
							new BinaryFormatter();
						formatter.Serialize(myStream,g_l);
						myStream.Close();

						return true;
					}
				}
			}
			catch(Exception ex){ MessageBox.Show(ex.Message); }
			return false;
		}

		/// <summary>
		/// Shows a save dialog and returns false whichever button is pressed.
		/// </summary>
		public bool imgSaver()
		{
			try
			{
				SaveFileDialog dlg= new SaveFileDialog();
				if (dlg.ShowDialog() == DialogResult.OK)
				{}
			}
			catch{}
			return false;
		}

		/// <summary>
		/// The format follows the extension: ".bmp" gives BMP, ".jpg" gives JPEG, and anything
		/// else, such as ".jpeg" or ".png", is written as PNG.
		/// </summary>
		public bool imgSaver(Image img)
		{
			try
			{
				SaveFileDialog dlg= new SaveFileDialog();
				dlg.Title      = "Save as image";
				dlg.Filter     = "jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|All files (*.*)|*.*" ;
	
				if (dlg.ShowDialog() == DialogResult.OK)
				{					
					string ext = Path.GetExtension(dlg.FileName).ToLower();
					if(img != null)
						img.Save(dlg.FileName, ext == ".bmp" ? ImageFormat.Bmp : ext == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Png);
					return true;
				}
			}
			catch(Exception ex){ MessageBox.Show(ex.Message); }
			return false;
		}

		
		/// <summary>
		/// Returns the chosen path, or null on cancel or on any dialog exception.
		/// </summary>
		public string imgLoader()
		{
			try
			{
				OpenFileDialog dlg= new OpenFileDialog();
				dlg.Title      = "Load background image";
				dlg.Filter     = "jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|All files (*.*)|*.*" ;
	
				if (dlg.ShowDialog() == DialogResult.OK)
					return dlg.FileName;
			}
			catch{}
			return null;
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
          
		}

		/// <summary>
		/// Turns the dial position into an angle from its quadrant: a base of 0, 90, 180 or 270
		/// plus an arctangent in degrees. At (34,34) on the 48-pixel box, the offsets are (10,10),
		/// which gives 90 + 45 = 135 degrees. The angle is previewed about centerPoint without
		/// changing g_l.
		/// </summary>
		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.startAngle)
			{
				anglePoint.X = e.X;anglePoint.Y = e.Y;
				Point centerP = new Point(pictureBox1.Width/2,pictureBox1.Height/2) ;
				float roundX = anglePoint.X - centerP.X;
				float roundY = anglePoint.Y - centerP.X;
				float mlt=0;
				float madeAngle=0;
				float Angle = 0;
				if(roundX>0 & roundY>0)
				{mlt = 90;
				madeAngle = (float)Math.Abs(Math.Atan(roundY/roundX)* 57.29577951308232);}
				else
					if(roundX<=0 & roundY>=0)
				{mlt = 180;
					if(roundY>0)
					madeAngle = (float)Math.Abs(Math.Atan(roundX/roundY)* 57.29577951308232);}
				else
					if(roundX<0 & roundY<0)
				{mlt = 270 ;
					madeAngle = (float)Math.Abs(Math.Atan(roundY/roundX)* 57.29577951308232);}
				else
				{mlt = 0;
					madeAngle = (float)Math.Abs(Math.Atan(roundX/roundY)* 57.29577951308232);}

				Angle = mlt + madeAngle;
				if(g_l.almostOneSelected)
				{
					Matrix mtx = new Matrix();				
					mtx.RotateAt(Angle,centerPoint);
					moving_g_l.Clear();
					moving_g_l.list = g_l.getSelectedTarsformedList(mtx);
					mtx.Dispose();
					redraw();
				}
				redrawCtr1();
			}
		}

		/// <summary>
		/// Maps the dial position to scale factors of 2*x/width and 2*y/height. On the 48-pixel
		/// box, x = 24 gives 1.0, x = 36 gives 1.5, and x = 0 gives 0.
		/// </summary>
		private void pictureBox2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(g_l.almostOneSelected && this.startSize)
			{
				sizePoint.X = e.X;sizePoint.Y = e.Y;
				float sizeX = (float)(2*sizePoint.X)/ (float)pictureBox2.Width;
				float sizeY = (float)(2*sizePoint.Y)/ (float)pictureBox2.Height;
								
				if(g_l.almostOneSelected)
				{
					Matrix mtx = new Matrix();
			
					mtx.Translate(centerPoint.X,centerPoint.Y);
					mtx.Scale(sizeX,sizeY);
					mtx.Translate(-centerPoint.X,-centerPoint.Y);
					moving_g_l.Clear();
					moving_g_l.list = g_l.getSelectedTarsformedList(mtx);	
					mtx.Dispose();
					redraw();
				}
				redrawCtr2();
			}

		}

		/// <summary>
		/// Rotation starts only when something is selected. Otherwise startAngle stays false and
		/// moves over the dial do nothing.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(g_l.almostOneSelected)
			{
				this.startAngle = true;
				anglePoint.X = e.X;anglePoint.Y = e.Y;
				redrawCtr1();
			}
		}

		/// <summary>
		/// Recomputes the angle the same way as the mouse-move handler from the last anglePoint,
		/// then snapshots and applies the rotation to g_l.
		/// </summary>
		public void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(g_l.almostOneSelected)
			{
				this.startAngle = false;
				moving_g_l.Clear();
				Point centerP = new Point(pictureBox1.Width/2,pictureBox1.Height/2) ;
				float roundX = anglePoint.X - centerP.X;
				float roundY = anglePoint.Y - centerP.X;
				float mlt=0;
				float madeAngle=0;
				float Angle = 0;
				if(roundX>0 & roundY>0)
				{mlt = 90;
					madeAngle = (float)Math.Abs(Math.Atan(roundY/roundX)* 57.29577951308232);}
				else
					if(roundX<=0 & roundY>=0)
				{mlt = 180;
					if(roundY>0)
					madeAngle = (float)Math.Abs(Math.Atan(roundX/roundY)* 57.29577951308232);}
				else
					if(roundX<0 & roundY<0)
				{mlt = 270;
					madeAngle = (float)Math.Abs(Math.Atan(roundY/roundX)* 57.29577951308232);}
				else
				{mlt = 0;
					madeAngle = (float)Math.Abs(Math.Atan(roundX/roundY)* 57.29577951308232);}

				Angle = mlt + madeAngle;
				Matrix mtx = new Matrix();
				if(g_l.almostOneSelected)
				{
					u_b.add2Buff(g_l);
					mtx.RotateAt(Angle,centerPoint);					
					g_l.Transform(mtx);					
				}
				mtx.Dispose();
				redraw();
			}
		}

		private void pictureBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(g_l.almostOneSelected)
			{
				this.startSize = true;
				sizePoint.X = e.X;sizePoint.Y = e.Y;
				redrawCtr2();
			}
		}

		/// <summary>
		/// Commits the last previewed scale factors about centerPoint after an undo snapshot.
		/// </summary>
		public void pictureBox2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(g_l.almostOneSelected)
			{			
				moving_g_l.Clear();
				this.startSize = false;
				float sizeX = (float)(2*sizePoint.X)/ (float)pictureBox2.Width;
				float sizeY = (float)(2*sizePoint.Y)/ (float)pictureBox2.Height;
			
				Matrix mtx = new Matrix();
				if(g_l.almostOneSelected)
				{   
					u_b.add2Buff(g_l);
					mtx.Translate(centerPoint.X,centerPoint.Y);
					mtx.Scale(sizeX,sizeY);
					mtx.Translate(-centerPoint.X,-centerPoint.Y);
					g_l.Transform(mtx);
				}
				mtx.Dispose();
				redraw();			
			}
		}

		private void button2_Click2(object sender, System.EventArgs e)
		{
			g_l.moveUp();
			redraw();
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Empties both object lists as the form closes.
		/// </summary>
		private void canvas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			g_l.Clear();
			moving_g_l.Clear();
		}

		private void canvas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
		}

		private void canvas_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}	
