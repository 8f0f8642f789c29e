/*
 * Checks the main window: its seven toolbar images, mode buttons that act as one group whose mode
 * lives in a status object shared with child editors, and Exit disposing every child and the
 * window.
 */
using System.Windows.Forms;
using Xunit;

namespace _2dGrph.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void StartsWithItsToolBarImages()
		{
			WinForm w = Ui.Start();
			Assert.True(w.Visible);
			Assert.Equal(7, Ui.Get<ImageList>(w, "imageList1").Images.Count);
			w.Close();
		}

		[Fact]
		public void ToolBarSetsTheSharedModeAndReleasesTheOthers()
		{
			WinForm w = Ui.Start();
			ToolBar bar = Ui.Get<ToolBar>(w, "toolBar1");
			foreach (ToolBarButton b in bar.Buttons)
				b.Pushed = true;
			Ui.Tool(w, "3");
			Assert.Equal(Action.Poligon, w.status.Mode);
			foreach (ToolBarButton b in bar.Buttons)
				Assert.Equal(b.Tag.Equals("3"), b.Pushed);
			canvas c = (canvas)Ui.Menu(w, "menuItem2");
			Assert.Same(w.status, c.status);
			w.Close();
		}

		[Fact]
		public void ExitClosesTheChildrenAndTheMainWindow()
		{
			WinForm w = Ui.Start();
			Form c = Ui.Menu(w, "menuItem2");
			Form a = Ui.Menu(w, "menuItem8");
			Ui.Get<MenuItem>(w, "menuItem5").PerformClick();
			Assert.True(c.IsDisposed);
			Assert.True(a.IsDisposed);
			Assert.True(w.IsDisposed);
		}
	}
}
