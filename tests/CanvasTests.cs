/*
 * Each test opens a fresh frame editor from the main window's menu and drives it as a user would:
 * mode buttons on the main window, mouse events raised on the panel, toolbar buttons by tag and
 * timed answers to file and colour dialogs. Pixel checks read the editor's saveImg bitmap, which
 * follows each redraw.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace _2dGrph.Tests
{
	/// <summary>The frame editor, opened from the main menu as a user opens it.</summary>
	public class CanvasTests : IDisposable
	{
		WinForm w;
		canvas c;
		Panel panel;

		public CanvasTests()
		{
			w = Ui.Start();
			c = (canvas)Ui.Menu(w, "menuItem2");
			panel = c.panel1;
		}

		public void Dispose()
		{
			// Stops a dialog answer that was never used, so its timer cannot click a dialog opened
			// by the next test.
			Ui.Disarm();
			w.Close();
		}

		GrpObj Shape(int i)
		{
			return (GrpObj)c.g_l.list[i];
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

		Color Pixel(int x, int y)
		{
			return ((Bitmap)Ui.Get<Image>(c, "saveImg")).GetPixel(x, y);
		}

		[Fact]
		public void NewOpensAnEmptyEditor()
		{
			Assert.True(c.Visible);
			Assert.Equal("Frame editor", c.Text);
			Assert.Empty(c.g_l.list);
			Assert.Equal(17, Ui.Get<ImageList>(c, "imageList1").Images.Count);
		}

		[Fact]
		public void SaveAndLoadFromTheMenu()
		{
			Rect(10, 10, 50, 40);
			string path = Ui.Temp(".frame");
			Ui.AnswerFile(path);
			Ui.Menu(w, "menuItem4");
			// menuItem4 saves the frame; menuItem3 then opens it into a second editor.
			Assert.True(File.Exists(path));
			Ui.AnswerFile(path);
			canvas loaded = (canvas)Ui.Menu(w, "menuItem3");
			Assert.NotSame(c, loaded);
			Assert.Equal(Ui.Points(Shape(0)), Ui.Points((GrpObj)loaded.g_l.list[0]));
		}

		[Fact]
		public void SaveIgnoresAnAnimationEditor()
		{
			Ui.Menu(w, "menuItem8");
			Ui.AnswerFile(Ui.Temp(".frame"));
			Ui.Menu(w, "menuItem4");
			// No file dialog appears while an animation editor is the active child.
			Assert.False(Ui.Disarm());
		}

		[Fact]
		public void ToolBarSavesAndOpensFrames()
		{
			Rect(10, 10, 50, 40);
			string path = Ui.Temp(".frame");
			Ui.AnswerFile(path);
			Ui.Tool(c, "6");
			Rect(60, 60, 70, 70);
			Ui.AnswerFile(path);
			Ui.Tool(c, "5");
			// Opening replaces the list with the saved one: the second rectangle is gone and the
			// first is back with its corner at (50,40).
			Assert.Single(c.g_l.list);
			Assert.Equal(new PointF(50, 40), Ui.Points(Shape(0))[2]);
		}

		[Fact]
		public void OpenRefusesAFileWithOtherTypes()
		{
			Rect(10, 10, 50, 40);
			ExtGrpLst other = new ExtGrpLst();
			other.list.Add(new Retta(1, 2));
			Ui.AnswerFile(Ui.Write(".frame", other), f => { });
			Ui.Tool(c, "5");
			// The unknown Retta type makes the load fail; the dialog that follows is answered, and
			// the drawing keeps its one rectangle.
			Assert.True(Ui.Disarm());
			Assert.Single(c.g_l.list);
		}

		[Fact]
		public void RedrawingKeepsMemoryFlat()
		{
			Rect(10, 10, 50, 40);
			Ui.Tool(c, "1");
			Ui.Tool(c, "2");
			Assert.InRange(Ui.Growth(panel), long.MinValue, 50L << 20);
		}

		[Fact]
		public void DrawsARectangleInTheTwoColours()
		{
			Rect(50, 40, 10, 10);
			GrpObj o = Shape(0);
			// Dragging from (50,40) back to (10,10) still gives the corners starting top-left and
			// going clockwise on screen.
			Assert.Equal(new PointF[] { new PointF(10, 10), new PointF(50, 10), new PointF(50, 40), new PointF(10, 40) }, Ui.Points(o));
			Assert.Equal(Color.DimGray, o.color);
			Assert.Equal(Color.Gainsboro, o.centerColor);
		}

		[Fact]
		public void DrawsAPolygonClosedNearItsFirstPoint()
		{
			Ui.Mode(w, Action.Poligon);
			Ui.Click(panel, 10, 10);
			Ui.Click(panel, 60, 10);
			Ui.Click(panel, 60, 60);
			Ui.Click(panel, 12, 11);
			// (12,11) is next to the first point, so it closes the triangle rather than adding a
			// fourth vertex.
			Assert.Equal(new PointF[] { new PointF(10, 10), new PointF(60, 10), new PointF(60, 60) }, Ui.Points(Shape(0)));
			Ui.Click(panel, 100, 100);
			Assert.Equal(2, c.g_l.list.Count);
			// The click after closing starts a new shape of one point.
			Assert.Single(Shape(1).pointList);
		}

		[Fact]
		public void SelectsShapesAndVerticesInsideTheRectangle()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			Select(0, 0, 60, 20);
			Assert.True(Shape(0).selected);
			Assert.False(Shape(1).selected);
			Assert.Equal(new ArrayList { 0, 1 }, Shape(0).pointsSelected);
			// Only (10,10) and (50,10) lie in 0..60 by 0..20; the partly covered shape becomes
			// selectedObj and its list row is selected too.
			Assert.Same(Shape(0), c.g_l.selectedObj);
			Assert.True(Ui.Get<ListBox>(c, "listBox1").GetSelected(0));
		}

		[Fact]
		public void SelectsFromTheList()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			ListBox list = Ui.Get<ListBox>(c, "listBox1");
			list.SetSelected(1, true);
			// The list's mouse-up handler copies the list box selection onto the shapes.
			Ui.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 20, 0));
			Assert.False(Shape(0).selected);
			Assert.True(Shape(1).selected);
			Assert.True(c.g_l.almostOneSelected);
			Assert.Same(Shape(1), c.g_l.selectedObj);
		}

		[Fact]
		public void CentrePointGoesToTheSelection()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			Select(0, 0, 60, 60);
			Ui.Mode(w, Action.CenterPoint);
			Ui.Click(panel, 30, 25);
			Assert.Equal(new Point(30, 25), c.centerPoint);
			Assert.Equal(new Point(30, 25), Shape(0).centerPoint);
			// Only the selected shape takes the centre; the other keeps (0,0).
			Assert.Equal(new Point(0, 0), Shape(1).centerPoint);
		}

		[Fact]
		public void MovesTheSelectedShapesWithAPreview()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Ui.Mode(w, Action.MovePoligon);
			Ui.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
			Ui.Raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 30, 0));
			// During the drag a copy moved by (5,10) previews in moving_g_l while the shape itself
			// stays at (10,10).
			Assert.Equal(new PointF(15, 20), Ui.Points((GrpObj)c.moving_g_l.list[0])[0]);
			Assert.Equal(new PointF(10, 10), Ui.Points(Shape(0))[0]);
			Ui.Raise(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 30, 0));
			// Mouse up applies the same offset to the shape and clears the preview.
			Assert.Equal(new PointF(15, 20), Ui.Points(Shape(0))[0]);
			Assert.Empty(c.moving_g_l.list);
		}

		[Fact]
		public void MovesTheSelectedVerticesOnly()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 20);
			Ui.Mode(w, Action.MovePoints);
			Ui.Drag(panel, 20, 20, 25, 30);
			// Only vertices 0 and 1 were selected, so the lower edge stays at y = 40.
			Assert.Equal(new PointF[] { new PointF(15, 20), new PointF(55, 20), new PointF(50, 40), new PointF(10, 40) }, Ui.Points(Shape(0)));
			Assert.Empty(c.moving_g_l.list);
		}

		[Fact]
		public void RightButtonDragsOneVertex()
		{
			Rect(10, 10, 50, 40);
			// (51,41) is next to vertex 2 at (50,40), which follows the drag to (70,80).
			Ui.Drag(panel, 51, 41, 70, 80, MouseButtons.Right);
			Assert.Equal(new PointF(70, 80), Ui.Points(Shape(0))[2]);
			Ui.Drag(panel, 30, 30, 90, 90, MouseButtons.Right);
			// (30,30) is near no vertex, so the second right drag moves nothing and adds no point.
			Assert.Equal(new PointF(70, 80), Ui.Points(Shape(0))[2]);
			Assert.Equal(4, Shape(0).pointList.Count);
		}

		[Fact]
		public void ColourButtonsColourTheSelection()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			ColorDialog dlg = Ui.Get<ColorDialog>(c, "colorDialog1");
			foreach (string b in new string[] { "button4", "button1" })
			{
				Ui.Answer(f => { dlg.Color = Color.Green; Ui.Press(f, "Cancel"); });
				Ui.Get<Button>(c, b).PerformClick();
			}
			Assert.Equal(Color.DimGray, Shape(0).color);
			Assert.Equal(Color.Gainsboro, Shape(0).centerColor);
			// button4 shows the outline colour, so it also stays DimGray after Cancel.
			Assert.Equal(Color.DimGray, Ui.Get<Button>(c, "button4").BackColor);
			Ui.Answer(f => dlg.Color = Color.Red);
			Ui.Get<Button>(c, "button4").PerformClick();
			Ui.Answer(f => dlg.Color = Color.Blue);
			Ui.Get<Button>(c, "button1").PerformClick();
			// Compared by ARGB because Color equality also compares whether a colour is named.
			Assert.Equal(Color.Red.ToArgb(), Shape(0).color.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Shape(0).centerColor.ToArgb());
			Assert.Equal(Color.Red.ToArgb(), Ui.Get<Button>(c, "button4").BackColor.ToArgb());
		}

		[Fact]
		public void RotationControlTurnsTheSelectionAroundTheCentre()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Ui.Mode(w, Action.CenterPoint);
			Ui.Click(panel, 50, 50);
			int h = c.pictureBox1.Width / 2;
			// With the centre at (50,50) this drag turns the shape a half turn, sending (10,10) to
			// about (90,90).
			Ui.Raise(c.pictureBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, h, h + 5, 0));
			Ui.Raise(c.pictureBox1, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, h, 2 * h, 0));
			Assert.Single(c.moving_g_l.list);
			// Until mouse up only the preview in moving_g_l turns.
			Assert.Equal(new PointF(10, 10), Ui.Points(Shape(0))[0]);
			Ui.Raise(c.pictureBox1, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, h, 2 * h, 0));
			Assert.Empty(c.moving_g_l.list);
			PointF p = Ui.Points(Shape(0))[0];
			Assert.InRange(p.X, 89, 90);
			Assert.InRange(p.Y, 89, 90);
		}

		[Fact]
		public void ZoomControlScalesTheSelectionFromTheCentre()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Size s = c.pictureBox2.Size;
			Ui.Raise(c.pictureBox2, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
			Ui.Raise(c.pictureBox2, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, s.Width, s.Height / 2, 0));
			Assert.Single(c.moving_g_l.list);
			Ui.Raise(c.pictureBox2, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, s.Width, s.Height / 2, 0));
			// Dragging to full width and half height doubles each x and keeps each y.
			Assert.Equal(new PointF[] { new PointF(20, 10), new PointF(100, 10), new PointF(100, 40), new PointF(20, 40) }, Ui.Points(Shape(0)));
		}

		[Fact]
		public void CutRemovesTheSelection()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			Select(0, 0, 60, 60);
			Ui.Tool(c, "0");
			Assert.Single(c.g_l.list);
			// Only the first rectangle lay inside 0..60, so the square at (100,100) remains.
			Assert.Equal(new PointF(100, 100), Ui.Points(Shape(0))[0]);
		}

		[Fact]
		public void VerticesAndFillAreDrawnWhenSwitchedOn()
		{
			Rect(10, 10, 50, 40);
			// (30,25) is inside the rectangle and (7,10) three pixels left of the corner (10,10);
			// both stay white until fill and vertex marks are on.
			Assert.Equal(Color.White.ToArgb(), Pixel(30, 25).ToArgb());
			Assert.Equal(Color.White.ToArgb(), Pixel(7, 10).ToArgb());
			Ui.Tool(c, "2");
			Assert.NotEqual(Color.White.ToArgb(), Pixel(30, 25).ToArgb());
			Ui.Tool(c, "1");
			// Tool 2 turns fill on, tool 1 vertex marks, and tool 2 again turns fill off.
			Assert.Equal(Color.Black.ToArgb(), Pixel(7, 10).ToArgb());
			Ui.Tool(c, "2");
			Assert.Equal(Color.White.ToArgb(), Pixel(30, 25).ToArgb());
		}

		[Fact]
		public void CopyPastesIntoAnotherEditor()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Ui.Tool(c, "3");
			canvas other = (canvas)Ui.Menu(w, "menuItem2");
			Ui.Tool(other, "4");
			GrpObj o = (GrpObj)other.g_l.list[0];
			Assert.Equal(new PointF(20, 20), Ui.Points(o)[0]);
			// The pasted shape comes in selected at (20,20); pasting again adds a second copy
			// while the source editor keeps its one shape.
			Assert.True(o.selected);
			Ui.Tool(other, "4");
			Assert.Equal(2, other.g_l.list.Count);
			Assert.Single(c.g_l.list);
		}

		[Fact]
		public void AddPointInsertsBeforeTheOneSelectedVertex()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 20, 20);
			Ui.Tool(c, "7");
			Assert.Equal(new PointF(20, 20), Ui.Points(Shape(0))[0]);
			// Inserting (20,20) before the selected vertex (10,10) gives five points.
			Assert.Equal(5, Shape(0).pointList.Count);
		}

		[Fact]
		public void CutPointsKeepsATriangle()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 20, 20);
			Ui.Tool(c, "8");
			Assert.Equal(new PointF[] { new PointF(50, 10), new PointF(50, 40), new PointF(10, 40) }, Ui.Points(Shape(0)));
			Select(0, 0, 60, 20);
			Ui.Tool(c, "8");
			// After (10,10) is cut, (50,10) is selected; cutting it would leave two points, yet
			// three remain.
			Assert.Equal(3, Shape(0).pointList.Count);
		}

		[Fact]
		public void MoveToTopPutsTheSelectionLast()
		{
			Rect(10, 10, 50, 40);
			Rect(100, 100, 120, 120);
			Select(0, 0, 60, 60);
			Ui.Tool(c, "9");
			Assert.Equal(2, c.g_l.list.Count);
			Assert.Equal(new PointF(100, 100), Ui.Points(Shape(0))[0]);
			// Tool 9 puts the selected rectangle after the square, and it stays selected.
			Assert.Equal(new PointF(10, 10), Ui.Points(Shape(1))[0]);
			Assert.True(Shape(1).selected);
		}

		[Fact]
		public void MirrorsLandBesideTheOriginal()
		{
			Rect(60, 40, 100, 70);
			Select(0, 0, 200, 200);
			Ui.Tool(c, "10");
			Assert.Equal(2, c.g_l.list.Count);
			Assert.False(Shape(0).selected);
			// Mirroring across x = 60 sends (100,40) to (20,40); the copy is appended and the
			// original deselected.
			Assert.Equal(new PointF[] { new PointF(60, 40), new PointF(20, 40), new PointF(20, 70), new PointF(60, 70) }, Ui.Points(Shape(1)));
			Ui.Tool(c, "11");
			// Tool 11 then mirrors the new shape across y = 40, so (20,70) becomes (20,10).
			Assert.Equal(new PointF[] { new PointF(60, 40), new PointF(20, 40), new PointF(20, 10), new PointF(60, 10) }, Ui.Points(Shape(2)));
		}

		[Fact]
		public void UndoStepsBackThroughTheEdits()
		{
			Rect(10, 10, 50, 40);
			Select(0, 0, 60, 60);
			Ui.Mode(w, Action.MovePoligon);
			Ui.Drag(panel, 20, 20, 30, 20);
			Assert.Equal(new PointF(20, 10), Ui.Points(Shape(0))[0]);
			Ui.Tool(c, "12");
			// The first undo, tool 12, reverts the move of (10,10) to (20,10); the second removes
			// the rectangle, and drawing still works afterwards.
			Assert.Equal(new PointF(10, 10), Ui.Points(Shape(0))[0]);
			Ui.Tool(c, "12");
			Assert.Empty(c.g_l.list);
			Rect(10, 10, 50, 40);
			Assert.Single(c.g_l.list);
		}

		[Fact]
		public void SavesTheDrawingAsAnImage()
		{
			Rect(10, 10, 50, 40);
			string path = Ui.Temp(".bmp");
			Ui.AnswerFile(path);
			Ui.Tool(c, "13");
			using (Bitmap b = new Bitmap(path))
			{
				// Tool 13 writes the panel's picture; (30,10) lies on the top edge, drawn in the
				// outline colour.
				Assert.Equal(panel.Width, b.Width);
				Assert.Equal(Color.DimGray.ToArgb(), b.GetPixel(30, 10).ToArgb());
			}
		}

		[Fact]
		public void LoadsAndShowsABackgroundImage()
		{
			string path = Ui.Temp(".bmp");
			using (Bitmap b = new Bitmap(40, 40))
			{
				Graphics.FromImage(b).Clear(Color.Green);
				b.Save(path);
			}
			Ui.AnswerFile(path);
			Ui.Tool(c, "14");
			Assert.True(c.loadImage);
			// Tool 14 loads the image and sets loadImage, yet the pixel stays white until tool 15
			// shows it.
			Assert.Equal(Color.White.ToArgb(), Pixel(20, 20).ToArgb());
			Ui.Tool(c, "15");
			Assert.Equal(Color.Green.ToArgb(), Pixel(20, 20).ToArgb());
		}
	}
}
