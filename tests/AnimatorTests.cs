/*
 * Each test starts a main window, opens the animation editor from its menu and drives it through
 * the Ui helpers: mode buttons on the main window, drags and clicks raised on the drawing panel,
 * toolbar buttons picked by tag, and timed answers to dialogs. Private fields are read by name, so
 * renaming one in the editor breaks these tests.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace _2dGrph.Tests
{
	/// <summary>The animation editor, opened from the main menu as a user opens it.</summary>
	public class AnimatorTests : IDisposable
	{
		WinForm w;
		animator a;
		Panel panel;

		public AnimatorTests()
		{
			w = Ui.Start();
			a = (animator)Ui.Menu(w, "menuItem8");
			panel = Ui.Get<Panel>(a, "panel1");
		}

		public void Dispose()
		{
			Ui.Disarm();
			w.Close();
		}

		ExtGrpLst Shapes
		{
			get { return Ui.Get<ExtGrpLst>(a, "g_l"); }
		}

		GrpObj Shape(int i)
		{
			return (GrpObj)Shapes.list[i];
		}

		Anim Frames
		{
			get { return Ui.Get<Anim>(a, "anim"); }
		}

		NumericUpDown FrameBox
		{
			get { return Ui.Get<NumericUpDown>(a, "numericUpDown1"); }
		}

		void Rect(int x1, int y1, int x2, int y2)
		{
			Ui.Mode(w, Action.Rect);
			Ui.Drag(panel, x1, y1, x2, y2);
		}

		void Select(int x1, int y1, int x2, int y2)
		{
			Ui.Mode(w, Action.Select);
			Ui.Drag(panel, x1, y1, x2, y2);
		}

		/// <summary>
		/// button3 stores the editor's drawing as a frame; the editor keeps its shapes and the
		/// frame box moves on, as StoreKeepsTheFrameAndBrowsingBringsItBack shows.
		/// </summary>
		void Store()
		{
			Ui.Get<Button>(a, "button3").PerformClick();
		}

		[Fact]
		public void NewOpensAnEditorThatResizes()
		{
			Assert.True(a.Visible);
			Assert.Equal("animator", a.Name);
			Assert.Equal(14, Ui.Get<ImageList>(a, "imageList1").Images.Count);
			Assert.Same(Shapes, Frames.Ori);
			a.Width += 20;
			// The panel keeps a 60-pixel margin to the form's width as the form grows.
			Assert.Equal(a.Width - 60, panel.Width);
		}

		[Fact]
		public void SaveAndLoadFromTheMenu()
		{
			Rect(10, 10, 50, 40);
			Store();
			Rect(60, 60, 70, 70);
			Store();
			string path = Ui.Temp(".anim");
			Ui.AnswerFile(path);
			Ui.Menu(w, "menuItem10");
			Ui.AnswerFile(path);
			animator loaded = (animator)Ui.Menu(w, "menuItem9");
			Anim anim = Ui.Get<Anim>(loaded, "anim");
			Assert.NotSame(a, loaded);
			Assert.Equal(2, anim.frameList.Count);
			// The first rectangle stays in the editor after Store, so the second frame holds both
			// rectangles.
			Assert.Equal(2, anim.getFrame(1).list.Count);
			Assert.Same(anim.Ori, Ui.Get<ExtGrpLst>(loaded, "g_l"));
		}

		[Fact]
		public void SaveIgnoresAFrameEditor()
		{
			Ui.Menu(w, "menuItem2");
			Ui.AnswerFile(Ui.Temp(".anim"));
			Ui.Menu(w, "menuItem10");
			// Disarm returns false because no file dialog appeared: with a frame editor active,
			// the animation save does nothing.
			Assert.False(Ui.Disarm());
		}

		[Fact]
		public void ToolBarSavesAndOpens()
		{
			Rect(10, 10, 50, 40);
			Store();
			string path = Ui.Temp(".anim");
			Ui.AnswerFile(path);
			Ui.Tool(a, "6");
			Store();
			Ui.AnswerFile(path);
			Ui.Tool(a, "5");
			// Opening the one-frame file replaces the two frames stored by then.
			Assert.Single(Frames.frameList);
		}

		[Fact]
		public void OpenRefusesAFileWithOtherTypes()
		{
			Rect(10, 10, 50, 40);
			ExtGrpLst other = new ExtGrpLst();
			other.list.Add(new Retta(1, 2));
			// Retta is not among the types GrpBinder accepts, so the load fails; the empty second
			// answer lets the dialog that follows be closed with OK, and Disarm reports that it
			// came.
			Ui.AnswerFile(Ui.Write(".anim", new Anim(other)), f => { });
			Ui.Tool(a, "5");
			Assert.True(Ui.Disarm());
			Assert.Single(Shapes.list);
		}

		[Fact]
		public void RedrawingKeepsMemoryFlat()
		{
			Rect(10, 10, 50, 40);
			Ui.Tool(a, "1");
			Ui.Tool(a, "2");
			// Tools 1 and 2 switch on vertex marks and fill; 300 redraws must grow the working set
			// by no more than 50 MiB (50 << 20 bytes).
			Assert.InRange(Ui.Growth(panel), long.MinValue, 50L << 20);
		}

		[Fact]
		public void DrawsRectanglesAndPolygons()
		{
			Rect(50, 40, 10, 10);
			Assert.Equal(new PointF[] { new PointF(10, 10), new PointF(50, 10), new PointF(50, 40), new PointF(10, 40) }, Ui.Points(Shape(0)));
			Assert.Equal(Color.DimGray, Shape(0).color);
			Ui.Mode(w, Action.Poligon);
			Ui.Click(panel, 100, 100);
			Ui.Click(panel, 150, 100);
			Ui.Click(panel, 150, 150);
			// (101, 102) lies next to the first point, so it closes the polygon instead of adding
			// a vertex; the next click starts a new shape of one point.
			Ui.Click(panel, 101, 102);
			Ui.Click(panel, 200, 200);
			Assert.Equal(new PointF[] { new PointF(100, 100), new PointF(150, 100), new PointF(150, 150) }, Ui.Points(Shape(1)));
			Assert.Single(Shape(2).pointList);
		}

		[Fact]
		public void SelectsByRectangleAndFromTheList()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			Select(0, 0, 60, 20);
			Assert.True(Shape(0).selected);
			Assert.False(Shape(1).selected);
			// The rectangle 0..60 by 0..20 covers the vertices (10,10) and (50,10), indices 0 and
			// 1, and none of the second square.
			Assert.Equal(new ArrayList { 0, 1 }, Shape(0).pointsSelected);
			ListBox list = Ui.Get<ListBox>(a, "listBox1");
			list.ClearSelected();
			list.SetSelected(1, true);
			Ui.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 20, 0));
			Assert.False(Shape(0).selected);
			Assert.True(Shape(1).selected);
		}

		[Fact]
		public void CentrePointAndMoves()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 20);
			Ui.Mode(w, Action.CenterPoint);
			Ui.Click(panel, 30, 25);
			Assert.Equal(new Point(30, 25), Shape(0).centerPoint);
			Ui.Mode(w, Action.MovePoints);
			Ui.Drag(panel, 20, 20, 25, 30);
			// The drag is (+5, +10) and moves only the two selected vertices: (10,10) to (15,20)
			// and (50,10) to (55,20).
			Assert.Equal(new PointF[] { new PointF(15, 20), new PointF(55, 20), new PointF(50, 40), new PointF(10, 40) }, Ui.Points(Shape(0)));
			Ui.Mode(w, Action.MovePoligon);
			Ui.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
			Ui.Raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 20, 0));
			// While the button is down the moved copy sits in moving_g_l; mouse up applies the -10
			// shift to the shape and empties the preview.
			Assert.Single(Ui.Get<GrpLst>(a, "moving_g_l").list);
			Ui.Raise(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
			Assert.Equal(new PointF(5, 20), Ui.Points(Shape(0))[0]);
			Assert.Empty(Ui.Get<GrpLst>(a, "moving_g_l").list);
		}

		[Fact]
		public void RightButtonDragsOneVertex()
		{
			Rect(10, 10, 50, 40);
			// (49,39) is near the corner (50,40), vertex 2, which follows the right drag;
			// afterwards pubP.X is back at -1 and nomove is false.
			Ui.Drag(panel, 49, 39, 70, 80, MouseButtons.Right);
			Assert.Equal(new PointF(70, 80), Ui.Points(Shape(0))[2]);
			Assert.Equal(-1, Ui.Get<PointF>(a, "pubP").X);
			Assert.False(Ui.Get<bool>(a, "nomove"));
		}

		[Fact]
		public void ColourButtonsColourTheSelection()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			ColorDialog dlg = Ui.Get<ColorDialog>(a, "colorDialog1");
			foreach (string b in new string[] { "button4", "button1" })
			{
				Ui.Answer(f => { dlg.Color = Color.Green; Ui.Press(f, "Cancel"); });
				Ui.Get<Button>(a, b).PerformClick();
			}
			Assert.Equal(Color.DimGray, Shape(0).color);
			Assert.Equal(Color.Gainsboro, Shape(0).centerColor);
			Ui.Answer(f => dlg.Color = Color.Red);
			Ui.Get<Button>(a, "button4").PerformClick();
			Ui.Answer(f => dlg.Color = Color.Blue);
			Ui.Get<Button>(a, "button1").PerformClick();
			// Cancel left the defaults DimGray and Gainsboro; the new colours are compared by ARGB
			// because Color equality also compares whether a colour is named.
			Assert.Equal(Color.Red.ToArgb(), Shape(0).color.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Shape(0).centerColor.ToArgb());
		}

		void Zoom(int x, int y)
		{
			PictureBox box = Ui.Get<PictureBox>(a, "pictureBox2");
			Ui.Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
			Ui.Raise(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
			Ui.Raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		[Fact]
		public void RotationAndZoomControls()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			PictureBox box = Ui.Get<PictureBox>(a, "pictureBox2");
			Zoom(box.Width, box.Height / 2);
			// Dragging to full width and half height doubles x and keeps y: the corner (50,40)
			// goes to (100,40).
			Assert.Equal(new PointF(100, 40), Ui.Points(Shape(0))[2]);
			Ui.Mode(w, Action.CenterPoint);
			Ui.Click(panel, 50, 50);
			PictureBox rot = Ui.Get<PictureBox>(a, "pictureBox1");
			int h = rot.Width / 2;
			Ui.Raise(rot, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, h, h + 5, 0));
			Ui.Raise(rot, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, h, 2 * h, 0));
			Assert.Single(Ui.Get<GrpLst>(a, "moving_g_l").list);
			Ui.Raise(rot, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, h, 2 * h, 0));
			// The shape now runs from (20,10) to (100,40); a half turn about the centre (50,50)
			// sends (20,10) to (80,90), so X lands near 80.
			Assert.InRange(Ui.Points(Shape(0))[0].X, 79, 80);
		}

		[Fact]
		public void ToolBarEditsTheSelection()
		{
			Rect(60, 40, 100, 70);
			Rect(200, 200, 220, 220);
			Select(0, 0, 110, 110);
			Ui.Tool(a, "1");
			Ui.Tool(a, "2");
			Assert.True(Ui.Get<bool>(a, "vertex"));
			Assert.True(Ui.Get<bool>(a, "filled"));
			Ui.Tool(a, "10");
			// Only the first rectangle is selected; tool 10 adds its mirror, whose second point
			// (100,40) becomes (20,40), across x = 60.
			Assert.Equal(new PointF(20, 40), Ui.Points(Shape(2))[1]);
			Ui.Tool(a, "11");
			// Tool 11 mirrors the new shape across y = 40, turning (20,70) into (20,10).
			Assert.Equal(new PointF(20, 10), Ui.Points(Shape(3))[2]);
			Ui.Tool(a, "9");
			Assert.Equal(new PointF(20, 10), Ui.Points(Shape(3))[2]);
			// Tool 9 keeps the selected mirror last and the unselected square at index 1; tool 0
			// then cuts the selection, leaving three shapes.
			Assert.Equal(new PointF(200, 200), Ui.Points(Shape(1))[0]);
			Ui.Tool(a, "0");
			Assert.Equal(3, Shapes.list.Count);
		}

		[Fact]
		public void AddsAndCutsSelectedPoints()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 20, 20);
			Ui.Tool(a, "7");
			// With (10,10) the only selected vertex, tool 7 inserts (20,20) before it at index 0.
			Assert.Equal(new PointF(20, 20), Ui.Points(Shape(0))[0]);
			Select(40, 0, 60, 60);
			Ui.Tool(a, "8");
			// The points are now (20,20), (10,10), (50,10), (50,40), (10,40); the second selection
			// takes (50,10) and (50,40), which tool 8 cuts.
			Assert.Equal(new PointF[] { new PointF(20, 20), new PointF(10, 10), new PointF(10, 40) }, Ui.Points(Shape(0)));
		}

		[Fact]
		public void CopyPastesIntoAFrameEditor()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Ui.Tool(a, "3");
			canvas c = (canvas)Ui.Menu(w, "menuItem2");
			Ui.Tool(c, "4");
			// Tool 3 copies; the first paste lands at (20,20), 10 further on each axis, and
			// pasting the same copy into the animator gives (30,30).
			Assert.Equal(new PointF(20, 20), Ui.Points((GrpObj)c.g_l.list[0])[0]);
			Ui.Tool(a, "4");
			Assert.Equal(2, Shapes.list.Count);
			Assert.Equal(new PointF(30, 30), Ui.Points(Shape(1))[0]);
		}

		[Fact]
		public void StoreKeepsTheFrameAndBrowsingBringsItBack()
		{
			Rect(10, 10, 50, 40);
			FrameBox.Value = 1;
			// With no stored frames, moving the frame box away and back leaves the drawing alone.
			FrameBox.Value = 0;
			Assert.Single(Shapes.list);
			Store();
			Assert.Equal(1, FrameBox.Value);
			Rect(60, 60, 70, 70);
			Store();
			Assert.Equal(2, Frames.frameList.Count);
			Assert.Equal(2, Shapes.list.Count);
			FrameBox.Value = 0;
			// Going back to frame 0 loads the stored one-rectangle frame.
			Assert.Single(Shapes.list);
			Rect(100, 100, 110, 110);
			Store();
			Assert.Equal(2, Frames.getFrame(0).list.Count);
			Assert.Equal(1, FrameBox.Value);
			Assert.Equal(2, Shapes.list.Count);
			// Storing at index 0 replaces that frame; the box then moves to 1 and loads frame 1
			// with both earlier rectangles.
			Assert.Equal(new PointF(60, 60), Ui.Points(Shape(1))[0]);
		}

		[Fact]
		public void ZoomAppliesToEveryStoredFrameWhenTicked()
		{
			Rect(10, 10, 50, 40);
			Store();
			Store();
			// With checkBox1 ticked the zoom reaches every stored frame, not only the one in the
			// editor.
			Ui.Get<CheckBox>(a, "checkBox1").Checked = true;
			PictureBox box = Ui.Get<PictureBox>(a, "pictureBox2");
			Zoom(box.Width, box.Height / 2);
			foreach (GrpLst l in Frames.getFrameArray())
				Assert.Equal(new PointF(100, 40), Ui.Points((GrpObj)l.list[0])[2]);
		}

		[Fact]
		public void AnimatePlaysTheStoredFrames()
		{
			Rect(10, 10, 50, 40);
			Store();
			Rect(60, 60, 70, 70);
			Store();
			Ui.Get<Button>(a, "button5").PerformClick();
			animate play = (animate)w.ActiveMdiChild;
			Assert.Same(Frames, play.anim);
			ArrayList seen = new ArrayList();
			// The index is sampled every 50 ms and each change recorded; it names the next frame
			// to draw, so two frames give 0 before the first tick, then 1, 2, and 1 after the
			// wrap.
			for (int i = 0; i < 40 && seen.Count < 4; i++)
			{
				Ui.Wait(50);
				int f = Ui.Get<int>(play, "frame");
				if (seen.Count == 0 || (int)seen[seen.Count - 1] != f)
					seen.Add(f);
			}
			Assert.Equal(new ArrayList { 0, 1, 2, 1 }, seen);
			play.Close();
			Assert.False(Ui.Get<Timer>(play, "timer1").Enabled);
		}
	}
}
