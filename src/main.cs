/*
 * Runs a Windows Forms MDI drawing program in which the main form opens "canvas" and "animator"
 * child windows and passes every one of them the same Status object. A toolbar of toggle buttons
 * writes the current drawing Action into Status.Mode. The children read that shared mode and the
 * shared copy list. The rest of the file holds the geometry and data types: Retta for straight
 * lines, simpleGrpObj and GrpObj for polygons with colors and selected points, GrpLst for a
 * selectable list of polygons, plus small RectObj and myMouse holders.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace _2dGrph {
	/// <summary>
	/// Main MDI container window; it owns the toolbar and menus and the one Status instance shared
	/// by its children.
	/// </summary>
	public class WinForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton0;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Created once in the constructor and handed by reference to each child, so a mode change
		/// made here is seen by every open window.
		/// </summary>
		public Status status;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		public WinForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Status is created after InitializeComponent, so no designer-wired handler may touch
			// it during setup.
			status = new Status();
		}
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when the finalizer
			// runs.
			if( disposing )
		{
			// Release the form's resources.
			if(components != null)
				{
				components.Dispose();
			}
		}
			base.Dispose( disposing );
		}


		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WinForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton0 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem7,
																					  this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem3,
																					  this.menuItem4});
			this.menuItem1.Text = "Frame";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "New";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "Load";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "Save";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem8,
																					  this.menuItem9,
																					  this.menuItem10});
			this.menuItem7.Text = "Animator";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "New";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "Load";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "Save";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "Exit";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click1);
			// 
			// toolBar1
			// 
			this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton0,
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton4,
																						this.toolBarButton8,
																						this.toolBarButton9,
																						this.toolBarButton3});
			this.toolBar1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(488, 29);
			this.toolBar1.TabIndex = 2;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton0
			// 
			this.toolBarButton0.ImageIndex = 1;
			this.toolBarButton0.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton0.Tag = "0";
			this.toolBarButton0.ToolTipText = "Select Poligon(s)";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 6;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton1.Tag = "1";
			this.toolBarButton1.ToolTipText = "Draw Rectangle";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 0;
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton2.Tag = "2";
			this.toolBarButton2.ToolTipText = "Ellipse";
			this.toolBarButton2.Visible = false;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 5;
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton4.Tag = "3";
			this.toolBarButton4.ToolTipText = "Draw Poligon";
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 3;
			this.toolBarButton8.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton8.Tag = "4";
			this.toolBarButton8.ToolTipText = "Set center point";
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.ImageIndex = 4;
			this.toolBarButton9.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton9.Tag = "5";
			this.toolBarButton9.ToolTipText = "Move Poligon(s)";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton3.Tag = "6";
			this.toolBarButton3.ToolTipText = "Move selected points";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// WinForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(488, 424);
			this.Controls.Add(this.toolBar1);
			this.ForeColor = System.Drawing.Color.DimGray;
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "WinForm";
			this.Text = "2dGrph";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WinForm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.WinForm_KeyPress);
			this.Load += new System.EventHandler(this.WinForm_Load);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
		/// such as the clipboard and drag-and-drop.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new WinForm());
		}
		
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
		}
	
		/// <summary>
		/// Opens an empty canvas child; status must be assigned before Show so the child has the
		/// shared mode from its first event.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			canvas fch = new canvas();
			fch.status=status;
			fch.MdiParent = this;
			fch.Show();
		}

		/// <summary>
		/// Makes the toggle buttons behave like a radio group and maps the clicked button's Tag to
		/// an Action. Example: clicking the "Move Poligon(s)" button (Tag "5") unpushes every other
		/// button and sets Mode to MovePoligon. Button names do not follow the tags, e.g.
		/// toolBarButton4 carries Tag "3" (Poligon).
		/// </summary>
		private void toolBar1_ButtonClick(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			foreach (ToolBarButton btn in toolBar1.Buttons)
				if (btn.Tag!=e.Button.Tag) btn.Pushed=false;
			else
			{
				// Only one of these tests can match, because each button has a different Tag
				// string.
				if (btn.Tag.Equals("0")) status.Mode=Action.Select;
				if (btn.Tag.Equals("1")) status.Mode=Action.Rect;
				if (btn.Tag.Equals("2")) status.Mode=Action.Ellip;
                if (btn.Tag.Equals("3")) status.Mode = Action.Poligon;
                if (btn.Tag.Equals("4")) status.Mode = Action.CenterPoint;
                if (btn.Tag.Equals("5")) status.Mode = Action.MovePoligon;
                if (btn.Tag.Equals("6")) status.Mode = Action.MovePoints;

			}
			
		}

		private void WinForm_Load(object sender, System.EventArgs e)
		{
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			canvas fch=new canvas();
			fch.status=status;
			fch.MdiParent=this;
			fch.Show();
			// Loader runs only after Show, so the child is already visible and parented when
			// loading starts.
			fch.Loader();	
		}

		/// <summary>
		/// Saves only when the active child is a canvas, checked by its Name before the cast; any
		/// other active child is ignored.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if (this.ActiveMdiChild != null)
				if (this.ActiveMdiChild.Name=="canvas")
			{
				canvas fch=(canvas)this.ActiveMdiChild;
				fch.Saver();
			}
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			// Same sequence as for a canvas: share status, attach to this MDI parent, then show.
			animator fch=new animator();
			fch.status=status;
			fch.MdiParent=this;
			fch.Show();
		}

		/// <summary>
		/// Mirrors the canvas Save path: acts only when the active child's Name is "animator".
		/// </summary>
		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			if (this.ActiveMdiChild != null)
				if (this.ActiveMdiChild.Name=="animator")
			{
				animator fch=(animator)this.ActiveMdiChild;
				fch.Saver();
			}
		}
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			animator fch=new animator();
			fch.status=status;
			fch.MdiParent=this;
			fch.Show();
			fch.Loader();
			
		}



		private void menuItem5_Click1(object sender, System.EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Closes every child window before the main form shuts down, so each child's own Closing
		/// logic runs while the parent still exists.
		/// </summary>
		private void WinForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
		foreach (System.Windows.Forms.Form fch in this.MdiChildren) {
				fch.Close();
		}
		}

		private void WinForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			int i=0;
			char key=e.KeyChar;
			if (key=='A') i++;
		}

	}
}

namespace _2dGrph {
	/// <summary>
	/// The order here matches the toolbar Tags "0" to "6" used in toolBar1_ButtonClick.
	/// </summary>
	public enum Action {Select, Rect, Ellip, Poligon, CenterPoint, MovePoligon, MovePoints}
	
    /// <summary>
    /// Application state shared by reference across all child windows; Mode starts at Select.
    /// </summary>
    [Serializable()]
    public class Status {
		public System.Drawing.Drawing2D.PathGradientBrush pgbrush;
        public Action Mode;
		public ExtGrpLst GlbCp;
		
		public Status() {
			this.Mode=Action.Select;
			this.GlbCp=new ExtGrpLst();
		}
		
	}
}

namespace _2dGrph {
    /// <summary>
    /// A line in slope-intercept form y = M·x + Q.
    /// </summary>
    [System.Serializable()]
    public class Retta {
        public float M;
        public float Q;

        /// <summary>
        /// Builds the line through s and f. If both points have the same X, M stays 0 and Q keeps
        /// s.X. Example: s=(0,1), f=(2,5) gives M=2 and Q=1.
        /// </summary>
        public Retta(System.Drawing.PointF s, System.Drawing.PointF f) {
            M = 0;
            Q = s.X;
            if ((f.X - s.X) != 0) {
                M = (float)(f.Y - s.Y) / (float)(f.X - s.X);
                Q = (float)(s.Y - (M * s.X));
            }
        }

        public Retta(float m,float q)
        {
            M = m; 
            Q = q;
        }
        /// <summary>
        /// Lines with different slopes cross; equal slopes count as not crossing, even when Q also
        /// matches.
        /// </summary>
        public bool intersect(Retta r) {
            if (r.M == this.M) return false;
            else return true;
        }

        /// <summary>
        /// Solves M1·x+Q1 = M2·x+Q2 for x. Example: y=x and y=-x+2 give x=(2-0)/(1+1)=1 and y=1.
        /// When the slopes are equal it returns (0,0).
        /// </summary>
        public System.Drawing.PointF intersection(Retta r) {
            if (intersect(r)) {
                float x,y;
                x = (r.Q - this.Q) / (this.M - r.M);
                y = this.M * x + this.Q;
                return new System.Drawing.PointF(x, y);
            }
            else return new System.Drawing.PointF(0,0);
        }

        /// <summary>
        /// Returns the line through p with slope -1/M. For M=0 it uses slope 1; mirrowPoint handles
        /// M=0 on its own before calling this.
        /// </summary>
        public Retta rettaPerpendicolare(System.Drawing.PointF p) {
            float M1;
            if (this.M == 0) M1 = 1; else M1 = -1 / this.M;
            float Q1 = (float)(p.Y - (M1 * p.X));
            return new Retta(M1,Q1);
        }

        /// <summary>
        /// Reflects p across this line: i is the foot of the perpendicular, and the result is i
        /// plus (i-p). Example: line y=x, p=(2,0) gives i=(1,1) and the result (0,2).
        /// A horizontal line (M=0) reflects p straight across y=Q.
        /// </summary>
        public System.Drawing.PointF mirrowPoint(System.Drawing.PointF p) {
            if (this.M == 0) return new System.Drawing.PointF(p.X, 2 * this.Q - p.Y);
            Retta rettaperp = this.rettaPerpendicolare(p);
			System.Drawing.PointF i = this.intersection(rettaperp);
            float distx=i.X-p.X;
            float disty = i.Y-p.Y;            
            return new System.Drawing.PointF(i.X + distx, i.Y + disty);
        }
		
    }
}

namespace _2dGrph {
	/// <summary>
	/// Mouse state kept inside a rectangle: Pos stays strictly inside UpperLeft–BottonRight.
	/// </summary>
	[System.Serializable()]
	class myMouse {
		private System.Drawing.Point Pos;
		public bool RightDown,LeftDown;
		private System.Drawing.Point UpperLeft;
		private System.Drawing.Point BottonRight;

		public myMouse(System.Drawing.Point p1,System.Drawing.Point p2) {
			this.UpperLeft=p1;
			this.BottonRight=p2;
			this.Pos=p1;
			this.RightDown=false;
			this.LeftDown=false;
		}
		
		public System.Drawing.Point getPos()
		{
			return this.Pos;
		}

		public int X() {
			return this.Pos.X;
		}
		
		public int Y() {
			return this.Pos.Y;
		}
		
		/// <summary>
		/// A point on the border or outside it is ignored, and Pos keeps its old value.
		/// </summary>
		public void setPos(System.Drawing.Point p) {
			if (((p.X > this.UpperLeft.X) & (p.X <this.BottonRight.X) &
                (p.Y > this.UpperLeft.Y) & (p.Y < this.BottonRight.Y)))
			Pos=p;
		}
		
		/// <summary>
		/// If the current Pos falls outside the new rectangle, it is moved to the new upper-left
		/// corner.
		/// </summary>
		public void setRange(System.Drawing.Point p1,System.Drawing.Point p2) {
			this.UpperLeft=p1;
			this.BottonRight=p2;
			if (!((this.Pos.X > this.UpperLeft.X) & (this.Pos.X <this.BottonRight.X) &
			    (this.Pos.Y > this.UpperLeft.Y) & (this.Pos.Y < this.BottonRight.Y)))
			    this.Pos=p1;	
		}	
	}
}

namespace _2dGrph {
	//Gestisce un poligono ed il suo colore
	[System.Serializable()]
	public class simpleGrpObj {
		public System.Drawing.Color centerColor;
		public System.Drawing.Color color; //Colore del poligono
		public System.Drawing.Point centerPoint; //Punto Centrale
		public System.Collections.ArrayList pointList; //Lista di punti del poligono
		public bool filled;
		
		public simpleGrpObj() {
			pointList =new System.Collections.ArrayList();
			color=System.Drawing.Color.Black;
			centerColor=System.Drawing.Color.Black;
			centerPoint.X=0;
			centerPoint.Y=0;
			filled=false;
			
		}
		
		/// <summary>
		/// Adding any point marks the object filled; resetPoints clears the flag again.
		/// </summary>
		public void addPoint(System.Drawing.PointF p){
			this.pointList.Add(p);
			filled=true;
		}

		/// <summary>
		/// On an empty list nothing changes, and filled keeps its current value.
		/// </summary>
		public void resetPoints(){
			if (this.pointList.Count>0) {
				this.filled=false;
				this.pointList.Clear();
			}
		}
		
		public void addPoints(System.Drawing.PointF[] p){
			this.pointList.AddRange(p);
			filled=true;
		}
		
		/// <summary>
		/// Replaces the first point equal to p1 with p2 at the same index. p1 must be in the list,
		/// otherwise IndexOf gives -1 and Insert throws.
		/// </summary>
		public void movPoint1(System.Drawing.PointF p1,System.Drawing.PointF p2) {
			int idx=this.pointList.IndexOf(p1);
			this.pointList.Remove(p1);
			this.pointList.Insert(idx,p2);				
		}

		/// <summary>
		/// Shifts the point at idx by (dx, dy) in place. Example: (3,4) with dx=1, dy=-2 becomes
		/// (4,2). An idx outside the list makes GetRange throw.
		/// </summary>
		public void mvPoint(int idx,float dx,float dy) {
			//prendo il punto in posizione idx
			System.Drawing.PointF ap=new System.Drawing.Point(0,0);
			System.Collections.ArrayList list=this.pointList.GetRange(idx,1);
			foreach (System.Drawing.PointF p in list) {
				ap.X=p.X+dx;ap.Y=p.Y+dy;
			}
			//rimuovo il punto in posizione idx
			this.pointList.RemoveAt(idx);
			this.pointList.Insert(idx,ap);				
		}

		public void setColor(System.Drawing.Color c,System.Drawing.Color c1) {
			this.color=c;
			this.centerColor=c1;
		}
		
		public void fillObj()
		{
			this.filled=true;
		}
	
		/// <summary>
		/// Applies the matrix through a GraphicsPath and rebuilds the list from the transformed
		/// points, cut to whole numbers by the int cast. Example: 2.7 becomes 2 and -2.7 becomes
		/// -2.
		/// </summary>
		public void Transform(System.Drawing.Drawing2D.Matrix mt) {
			System.Drawing.Drawing2D.GraphicsPath gp=new System.Drawing.Drawing2D.GraphicsPath();
			gp.StartFigure();
			// The points are copied into the array before resetPoints clears the list they come
			// from.
			System.Drawing.PointF[] points=new System.Drawing.PointF[this.pointList.Count];
			int i=0;
			foreach (System.Drawing.PointF p in pointList)
				{ points[i]=p;i++; }
			
			// With no points, no lines are added, PathPoints is empty and the list stays empty.
			if (pointList.Count>0) gp.AddLines(points);
			gp.Transform(mt);
			System.Drawing.Point p1 = new System.Drawing.Point(0,0);
			this.resetPoints();
			foreach (System.Drawing.PointF p in gp.PathPoints) {
				p1.X=(int)p.X;p1.Y=(int)p.Y;
				this.addPoint(p1);
			}	
			gp.Reset();
			gp.Dispose();
		}
		
		/// <summary>
		/// Builds a shifted copy and then swaps in a clone, so any code still holding the old
		/// ArrayList sees it cleared.
		/// </summary>
		public void Move(float dx,float dy) {
			System.Collections.ArrayList newlist=new System.Collections.ArrayList();
			
			System.Drawing.PointF newp;
			foreach (System.Drawing.PointF p in this.pointList) {
				newp=new System.Drawing.Point(0,0);
				newp.X=p.X+dx;
				newp.Y=p.Y+dy;
				newlist.Add(newp);
			}
			this.pointList.Clear();
			this.pointList=(System.Collections.ArrayList)newlist.Clone();
			newlist.Clear();
		}
		
	}	
}

namespace _2dGrph {
	//Gestisce un poligono ed il suo colore
	[System.Serializable()]
	public class GrpObj : simpleGrpObj {
		//public member
		public bool selected;
		/// <summary>
		/// Indices into pointList, not coordinates; addPointSelected keeps them unique so no point
		/// is moved twice.
		/// </summary>
		public System.Collections.ArrayList pointsSelected;
		
		public GrpObj() {
			pointList =new System.Collections.ArrayList();
			color=System.Drawing.Color.Black;
			centerColor=System.Drawing.Color.Black;
			centerPoint.X=0;
			centerPoint.Y=0;
			filled=false;
			this.selected=false;
			this.pointsSelected=new System.Collections.ArrayList();
		}
		
		public void addPointSelected(int i)
		{
			if (!this.pointsSelected.Contains(i))
				this.pointsSelected.Add(i);
			
		}
		
		/// <summary>
		/// Does nothing unless the object itself is selected; each listed index is shifted through
		/// mvPoint.
		/// </summary>
		public void moveSelectedPoints(float dx,float dy)
		{
			if (this.selected){
				foreach (int i in this.pointsSelected)
						{
						this.mvPoint(i,dx,dy);
						}
			}
		}

		/// <summary>
		/// Returns the point at index i by walking the list; any i outside the list, negative ones
		/// included, gives (0,0).
		/// </summary>
		public System.Drawing.PointF getSelectedPoint(int i)
		{int idx=0;
			foreach (System.Drawing.PointF p in this.pointList)
				{
				if (i==idx)
					return p;	
					idx++;
				}
			
			System.Drawing.PointF pp=new System.Drawing.PointF(0,0);
			return pp;
			
		}
		
		/// <summary>
		/// True only when the object is selected and the index of p's first equal point is in
		/// pointsSelected. Identical coordinates therefore resolve to the earliest one.
		/// </summary>
		public bool isSelected(System.Drawing.PointF p)
		{
			bool val=false;
			if ((this.selected)&(this.pointList.Contains(p)) &
			    (this.pointsSelected.Contains(this.pointList.IndexOf(p))))
			    val =true;
			return val;
		}
	}
		
}

namespace _2dGrph {
	[System.Serializable()]
	public class RectObj{
		/// <summary>
		/// Set only by the brush constructor or fillRect; the rectangle-only constructor leaves it
		/// null and filled false.
		/// </summary>
		public System.Drawing.Drawing2D.PathGradientBrush pgBrush;
		public System.Drawing.Rectangle rect;
		public bool filled;
		
		public RectObj(System.Drawing.Rectangle r)
		{
			rect=r;
			filled=false;
		}
		
		public RectObj(System.Drawing.Drawing2D.PathGradientBrush pgbrush,System.Drawing.Rectangle r)
		{
			this.rect=r;
			this.filled=true;
			this.pgBrush=pgbrush;
		}
		
		public void fillRect(System.Drawing.Drawing2D.PathGradientBrush pgbrush)
		{
			this.filled=true;
			this.pgBrush=pgbrush;
		}
	}
}
namespace _2dGrph {
	/// <summary>
	/// A list of polygons with one current object that addPoint and remRect act on.
	/// </summary>
	[System.Serializable()]
	public class GrpLst{
		public System.Collections.ArrayList list ;
		public GrpObj selectedObj;
		public GrpLst()
		{
			this.list=new System.Collections.ArrayList();
		}
		/// <summary>
		/// The newly added object becomes the selected one.
		/// </summary>
		public void addObj(GrpObj o)
		{
			this.list.Add(o);
			this.selectedObj=o;
		}
		/// <summary>
		/// Ignored when no object is selected, for example right after remRect.
		/// </summary>
		public void addPoint(System.Drawing.Point p)
		{
			if (this.selectedObj!=null)
				this.selectedObj.addPoint(p);
			
		}
		public void remRect()
		{
			this.list.Remove(this.selectedObj);
			this.selectedObj=null;
		}
		/// <summary>
		/// Empties the list but leaves selectedObj as it was.
		/// </summary>
		public void Clear(){
			if (this.list.Count>0) this.list.Clear();
		}
		
		/// <summary>
		/// Deep-copies the points, colors and center point of each object into new GrpObj
		/// instances. Their points go straight into pointList, so in the copies filled, selected
		/// and pointsSelected keep the constructor defaults.
		/// </summary>
		public System.Collections.ArrayList CopyList(){
			System.Collections.ArrayList ls=new System.Collections.ArrayList();
			if (this.list.Count>0) {
				GrpObj og,oo;
				System.Drawing.PointF p;
				foreach (object o in this.list) {
					og=(GrpObj)o;
					oo=new GrpObj();
					foreach (System.Drawing.PointF p1 in og.pointList) {
							p=new System.Drawing.Point(0,0);
							p.X=p1.X;p.Y=p1.Y;
							oo.pointList.Add(p);				
					}
					oo.color=og.color;
					oo.centerColor=og.centerColor;
					oo.centerPoint=og.centerPoint;		
					
					ls.Add(oo);
				}
			}
			return ls;
		}
			
		/// <summary>
		/// Applies the same matrix to every object in the list through GrpObj.Transform.
		/// </summary>
		public void TransformaLL(System.Drawing.Drawing2D.Matrix mt) {
		 foreach (GrpObj og in this.list) {
				og.Transform(mt);
		}
	}
 }	
}
