/*
 * Tracks a selection rectangle between two corner points. resetRect starts one at a point with
 * both flags set; setRect fixes the second corner, clears the flags and raises selectRectMsg with
 * both points. undoRect cancels without raising anything, and getRect turns the corners into a
 * Rectangle in either drag direction.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace _2dGrph
{
    public class SelectRectB
    {
        public Point p1;
        public Point p2;
        public bool visible; // show or not
        public bool drawing;

        public event selectRectEventHandler selectRectMsg; // raised when the rectangle is completed

        public SelectRectB(animator t)
        {
            p1.X = 0;
            p1.Y = 0;
            p2.X = 0;
            p2.Y = 0;
            visible = true;
            // The given animator's handler is subscribed here, so every completed rectangle
            // reaches it.
            selectRectMsg += new selectRectEventHandler(t.OnselectRectB);
        }
        public void resetRect(int x, int y) { // start a new rect

            p1.X = x;
            p1.Y = y;
            p2.X = x;
            p2.Y = y;
            visible = true;
            drawing = true;
        }

        public void setRect(int x, int y) // the second point... non dragging
        {
            p2.X = x;
            p2.Y = y;

            visible = false;
            drawing = false;
            if (selectRectMsg != null) selectRectMsg(this, new selectRectEventArgs(p1, p2));
        }
        public Rectangle getRect()
        {
            // Corners are normalized, so p1=(10,20), p2=(4,30) gives Rectangle(4,20,6,10).
            int x1 = Math.Min(p1.X, p2.X);
            int y1 = Math.Min(p1.Y, p2.Y);

            int x2 = Math.Max(p1.X, p2.X);
            int y2 = Math.Max(p1.Y, p2.Y);
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        public void undoRect()
        {
            // The points are kept and no event is raised.
            visible = false;
            drawing = false;
        }
    }


}
