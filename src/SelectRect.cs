/*
 * Tracks a drag rectangle: resetRect starts it at one corner, setRect fixes the other corner and
 * raises selectRectMsg with both points, and undoRect cancels without raising it.
 */
using System;
using System.Drawing;


namespace _2dGrph
{

	[Serializable()]
	public class selectRectEventArgs : EventArgs 
	{
		public Point p1;
		public Point p2;
		public selectRectEventArgs(Point p, Point q)
		{
			p1 = p;
			p2 = q;
		}
	}

	public delegate void selectRectEventHandler(object sender, selectRectEventArgs e);

	[Serializable()]
	public class SelectRect
	{
		public Point p1;
		public Point p2;
		
		public bool visible;
		public bool drawing;
		
		public event selectRectEventHandler  selectRectMsg;

		public SelectRect(canvas t)
		{
			p1.X = 0; p1.Y= 0;
			p2.X = 0; p2.Y= 0;
			visible = true;
			// The canvas handler is attached here, so every finished drag reaches it.
			selectRectMsg += new selectRectEventHandler(t.OnselectRect);
		}

		public void resetRect(int x, int y)
		{
			p1.X = x; p1.Y= y;
			p2.X = x; p2.Y= y;
			visible = true;
			drawing= true;
		}

		public void setRect(int x, int y)
		{
			
			p2.X = x; p2.Y= y;	
			visible = false;
			drawing = false;
			if(selectRectMsg!=null)
				selectRectMsg(this, new selectRectEventArgs(p1,p2));
		}

		public Rectangle getRect()
		{
			int x1= Math.Min(p1.X,p2.X);
			int y1= Math.Min(p1.Y,p2.Y);
			int x2=Math.Max(p1.X, p2.X);
			int y2=Math.Max(p1.Y, p2.Y);
			
			
			// Corners are normalized, so p1 (50, 20) and p2 (10, 40) give Rectangle(10, 20, 40,
			// 20) whatever the drag direction.
			return new Rectangle(x1,y1,x2-x1,y2-y1);
		}
		public void undoRect()
		{
			this.visible = false;
			this.drawing = false;
		}
	}
}
