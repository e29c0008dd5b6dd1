/*
 * Drives the magnifier window through its private timer, menus and key handler, using the Ui
 * helpers' reflection, and checks the status bar text, clipboard and cursor that it updates. One
 * test reads a known colour off a borderless patch form. A second checks that bounds and ratio
 * survive closing and reopening, and a third checks the defaults that MagnifierSetting.LoadXml
 * falls back to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Zalbemex.Tools.DesktopRuler.Tests
{
	public class MagnifierTests : Ui
	{
		/// <summary>
		/// Raises the timer's protected OnTick directly, so each refresh happens at once instead of
		/// after the timer's interval.
		/// </summary>
		private static void Tick(Magnifier magnifier)
		{
			Call(Get<System.Windows.Forms.Timer>(magnifier, "timer"), "OnTick", EventArgs.Empty);
		}

		private static string Status(Magnifier magnifier, string panel)
		{
			return Get<StatusBarPanel>(magnifier, panel).Text;
		}

		[Fact]
		public void MagnifierShowsPositionAndColourUnderTheCursor()
		{
			using (Ruler ruler = ShowRuler())
			using (Form patch = new Form()) {
				patch.FormBorderStyle = FormBorderStyle.None;
				patch.StartPosition = FormStartPosition.Manual;
				patch.Bounds = new Rectangle(600, 400, 100, 100);
				patch.BackColor = Color.FromArgb(10, 200, 30);
				patch.Show();
				// Pumps messages for about 200 ms so the patch is painted before its pixels are
				// read from the screen.
				for (int i = 0; i < 10; i++) {
					Application.DoEvents();
					Thread.Sleep(20);
				}
				// This is the centre of the 100 by 100 patch at (600, 400), so the sampled colour
				// is the patch's.
				Cursor.Position = new Point(650, 450);
				Menu(ruler, 8).PerformClick();
				Magnifier magnifier = Get<Magnifier>(ruler, "magnifier");
				Tick(magnifier);
				Assert.Equal("800%", Status(magnifier, "ratioStatus"));
				Assert.Equal("X:650 Y:450", Status(magnifier, "locationStatus"));
				Assert.Equal("R:10 G:200 B:30 (#0AC81E)", Status(magnifier, "colorStatus"));

				Get<MenuItem>(magnifier, "ratio200Menu").PerformClick();
				Tick(magnifier);
				Assert.Equal("200%", Status(magnifier, "ratioStatus"));

				// Ctrl+C puts the hex form of the sampled colour on the clipboard. Each arrow key
				// then moves the real cursor by one pixel, so Right and Up turn (650, 450) into
				// (651, 449).
				Call(magnifier, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
				Assert.Equal("#0AC81E", Clipboard.GetDataObject().GetData(DataFormats.Text));
				Call(magnifier, "OnKeyDown", new KeyEventArgs(Keys.Right));
				Call(magnifier, "OnKeyDown", new KeyEventArgs(Keys.Up));
				Assert.Equal(new Point(651, 449), Cursor.Position);

				// Shrunk to its status bar, the picture has no area; the status still follows.
				magnifier.ClientSize = new Size(magnifier.ClientSize.Width, Get<StatusBar>(magnifier, "statusBar").Height);
				Assert.Equal(0, Get<PictureBox>(magnifier, "Image").Height);
				Tick(magnifier);
				Assert.Equal("X:651 Y:449", Status(magnifier, "locationStatus"));

				magnifier.Close();
				// Closing the magnifier clears the ruler's reference to it.
				Assert.Null(Get<Magnifier>(ruler, "magnifier"));
			}
		}

		[Fact]
		public void MagnifierSettingBringsBackLocationSizeAndRatio()
		{
			Magnifier magnifier = new Magnifier();
			magnifier.Show();
			magnifier.Bounds = new Rectangle(300, 250, 240, 220);
			Get<MenuItem>(magnifier, "ratio1000Menu").PerformClick();
			magnifier.Close();

			// The new magnifier gets back the bounds and the 1000% ratio that the first one stored
			// when it closed; Ui deletes that stored file before and after each test.
			using (magnifier = new Magnifier()) {
				magnifier.Show();
				Tick(magnifier);
				Assert.Equal(new Rectangle(300, 250, 240, 220), magnifier.Bounds);
				Assert.Equal("1000%", Status(magnifier, "ratioStatus"));
			}
		}

		[Fact]
		public void LoadXmlGivesDefaultsForAMissingOrBrokenFile()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "<not a setting");
			// Broken XML and a path that does not exist both yield the same defaults: a 200 by 200
			// window at (100, 100) and ratio 8, which the first test shows as 800%.
			foreach (MagnifierSetting setting in new[] { MagnifierSetting.LoadXml(path), MagnifierSetting.LoadXml(path + ".missing") }) {
				Assert.Equal(new Rectangle(100, 100, 200, 200), new Rectangle(setting.Location, setting.Size));
				Assert.Equal(8, setting.Ratio);
			}
			File.Delete(path);
		}
	}
}
