/*
 * Exercises the model classes without forms: frame storage in Anim, the UndoBuffer ring, rectangle
 * selection in ExtGrpLst, transforms and mirrors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Xunit;

namespace _2dGrph.Tests
{
	/// <summary>The rules under the editors' jobs: frames, the undo ring and the selection.</summary>
	public class RulesTests
	{
		static GrpObj Shape(params float[] xy)
		{
			GrpObj o = new GrpObj();
			for (int i = 0; i < xy.Length; i += 2)
				o.pointList.Add(new PointF(xy[i], xy[i + 1]));
			return o;
		}

		[Fact]
		public void FramesAreReplacedInsideAndAppendedPastTheEnd()
		{
			GrpLst first = new GrpLst(), second = new GrpLst(), third = new GrpLst();
			Anim anim = new Anim(first);
			Assert.Same(first, anim.getFrame(0));
			Assert.Null(anim.getFrame(1));
			Assert.Null(anim.getFrame(-1));
			// Past the end, setFrame returns false and appends at index 1, not 5; inside the list
			// it replaces and returns true.
			Assert.False(anim.setFrame(5, second));
			Assert.Same(second, anim.getFrame(1));
			Assert.True(anim.setFrame(0, third));
			Assert.Equal(new GrpLst[] { third, second }, anim.getFrameArray());
		}

		[Fact]
		public void UndoRingKeepsCopiesAndOverwritesTheOldest()
		{
			ExtGrpLst g = new ExtGrpLst();
			UndoBuffer u = new UndoBuffer(2);
			Assert.False(u.almostOne);
			for (int i = 1; i <= 3; i++)
			{
				g.addObj(Shape(i, i));
				u.add2Buff(g);
			}
			g.Clear();
			// The buffer keeps copies: g was cleared, yet the three- and two-shape snapshots come
			// back; the third read gives three again, so with room for two the one-shape snapshot
			// was overwritten and reading wraps round.
			Assert.Equal(3, u.getBuff().list.Count);
			Assert.Equal(2, u.getBuff().list.Count);
			Assert.Equal(3, u.getBuff().list.Count);
			// An empty ring gives null.
			Assert.Null(new UndoBuffer(3).getBuff());
		}

		[Fact]
		public void SelectionTruncatesAndStartsAfresh()
		{
			ExtGrpLst g = new ExtGrpLst();
			g.addObj(Shape(9.9f, 9.9f, 30, 30));
			g.addObj(Shape(5, 5));
			g.selection(new Rectangle(0, 0, 10, 10));
			// (9.9,9.9) falls inside the 10-by-10 rectangle and (30,30) does not; shape 1 at (5,5)
			// becomes selectedObj.
			Assert.Equal(new System.Collections.ArrayList { 0 }, ((GrpObj)g.list[0]).pointsSelected);
			Assert.Same(g.list[1], g.selectedObj);
			g.selection(new Rectangle(20, 20, 20, 20));
			Assert.False(((GrpObj)g.list[1]).selected);
			// A new selection starts afresh: shape 1 is dropped and shape 0 keeps one selected
			// vertex, now (30,30).
			Assert.Single(((GrpObj)g.list[0]).pointsSelected);
			g.selection(new Rectangle(100, 100, 5, 5));
			Assert.False(g.almostOneSelected);
			g.selectAll();
			Assert.True(g.almostOneSelected);
			Assert.False(new ExtGrpLst().almostOneSelected);
		}

		[Fact]
		public void TransformMovesAShapeOfTwoPoints()
		{
			GrpObj o = Shape(10, 10, 20, 10);
			Matrix m = new Matrix();
			m.Translate(5, 5);
			o.Transform(m);
			Assert.Equal(new PointF[] { new PointF(15, 15), new PointF(25, 15) }, Ui.Points(o));
		}

		[Fact]
		public void MirrowPointReflectsAcrossTheLine()
		{
			Assert.Equal(new PointF(0, 2), new Retta(1, 0).mirrowPoint(new PointF(2, 0)));
			// (2,0) goes to (0,2), the reflection across y = x, and (3,1) to (3,9), across y = 5.
			Assert.Equal(new PointF(3, 9), new Retta(0, 5).mirrowPoint(new PointF(3, 1)));
		}

		[Fact]
		public void MirrorsLeaveOutShapesThatCrossTheAxis()
		{
			ExtGrpLst g = new ExtGrpLst();
			g.addObj(Shape(-5, 10, 20, 10, 20, 30));
			g.addObj(Shape(0, 10, 20, 10, 20, 30));
			g.selectAll();
			g.Xmirror();
			Assert.Equal(2, g.list.Count);
			g.selectAll();
			g.Ymirror();
			Assert.Equal(4, g.list.Count);
			// Xmirror adds nothing for shapes reaching x = -5 and x = 0, while Ymirror adds a copy
			// of each; (20,30) reflects to (20,-10), across y = 10.
			Assert.Equal(new PointF[] { new PointF(-5, 10), new PointF(20, 10), new PointF(20, -10) }, Ui.Points((GrpObj)g.list[2]));
		}
	}
}
