/*
 * Exercises the Ruler form through its protected handlers and context menu, reaching them by
 * reflection through the Ui base class, which clears the files kept beside the exe before and
 * after every test. The tests cover default placement and opacity, and the drawing of borders,
 * marks and numbers. They also cover moving and resizing by mouse and keys, the resize hit test,
 * wheel-driven opacity, and the fixed mode that blocks all of these. The rest cover the Option
 * dialog's OK and Cancel, opening and saving .ruler files, persistence of current.ruler across
 * starts, and the tray icon's menu. Dialogs are driven by OnDialog's timer from inside their modal
 * loop.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Zalbemex.Tools.DesktopRuler.Tests
{
	public class RulerTests : Ui
	{
		/// <summary>
		/// The Windows message that asks a window which part of it lies under the cursor.
		/// </summary>
		private const int WM_NCHITTEST = 0x84;

		/// <summary>Answers a hit test inside the window as Windows does for a borderless form; Mono answers 0.</summary>
		private class WindowsRuler : Ruler
		{
			/// <summary>
			/// Only the default answer is changed, so a point the ruler leaves to the default reads
			/// here as HTCLIENT (1), as it would on Windows.
			/// </summary>
			protected override void DefWndProc(ref Message m)
			{
				base.DefWndProc(ref m);
				if (m.Msg == WM_NCHITTEST) {
					m.Result = (IntPtr)1;
				}
			}
		}

		/// <summary>
		/// The message carries no coordinates (both parameters are zero), so the point is set by
		/// moving the real cursor to it. WndProc is protected and is invoked by reflection, and the
		/// answer is read from the Message that Invoke writes back into the argument array for the
		/// by-ref parameter.
		/// </summary>
		private static int HitTest(Ruler ruler, int x, int y)
		{
			Cursor.Position = ruler.PointToScreen(new Point(x, y));
			object[] args = { Message.Create(ruler.Handle, WM_NCHITTEST, IntPtr.Zero, IntPtr.Zero) };
			typeof(Ruler).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ruler, args);
			return ((Message)args[0]).Result.ToInt32();
		}

		/// <summary>
		/// Sends one wheel event per notch, each with the standard delta of 120 signed by
		/// direction, so Wheel(ruler, -25) gives 25 downward events.
		/// </summary>
		private static void Wheel(Ruler ruler, int notches)
		{
			for (int i = 0; i < Math.Abs(notches); i++) {
				Call(ruler, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, Math.Sign(notches) * 120));
			}
		}

		private static void Key(Ruler ruler, Keys keys)
		{
			Call(ruler, "OnKeyDown", new KeyEventArgs(keys));
		}

		private static Setting SettingOf(Ruler ruler)
		{
			return Get<Setting>(ruler, "setting");
		}

		[Fact]
		public void StartWithoutSavedStateUsesDefaults()
		{
			using (Ruler ruler = ShowRuler()) {
				// With no current.ruler beside the exe, the ruler opens 300 by 50 at (100, 100)
				// with 80% opacity.
				Assert.Equal(new Point(100, 100), ruler.Location);
				Assert.Equal(new Size(300, 50), ruler.Size);
				Assert.Equal(0.8, ruler.Opacity, 3);
			}
		}

		[Fact]
		public void DrawPaintsEnabledBorderMarksAndNumbers()
		{
			// Each enabled part goes on a different edge with its own colour, so each pixel check
			// below can come from only one of them; every other part stays at its default.
			Setting setting = new Setting();
			setting.Top.Border.Enabled = true;
			setting.Top.Border.Size = 2;
			setting.Top.Border.Color = new RGBColor(255, 0, 0);
			setting.Bottom.Marker.Enabled = true;
			setting.Bottom.Marker.Color = new RGBColor(0, 0, 255);
			setting.Right.Numeric.Enabled = true;
			setting.Right.Numeric.Interval = 20;
			setting.Right.Numeric.Color = new RGBColor(0, 128, 0);
			setting.LeftTopToRightBottom.Border.Enabled = true;
			setting.LeftTopToRightBottom.Border.Size = 3;
			setting.LeftTopToRightBottom.Border.Color = new RGBColor(255, 0, 255);
			string path = Path.GetTempFileName();
			Setting.SaveXml(setting, path);
			using (Ruler ruler = ShowRuler())
			using (Bitmap bitmap = new Bitmap(300, 50)) {
				// OpenRuler loads the saved file into the running ruler, which must then draw all
				// four parts.
				Call(ruler, "OpenRuler", path);
				ruler.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 50));
				// This pixel lies inside the 2 px red top border.
				Assert.Equal(Color.FromArgb(255, 0, 0), bitmap.GetPixel(50, 1));
				// Marks every 10 px, 5 px long, at the bottom edge.
				Assert.Equal(Color.FromArgb(0, 0, 255), bitmap.GetPixel(40, 47));
				// Halfway between two marks the bar keeps the default ruler colour (236, 233,
				// 216), the same colour SettingTests expects from a fresh Setting.
				Assert.Equal(Color.FromArgb(236, 233, 216), bitmap.GetPixel(45, 47));
				// The number's tick at y=20 on the right edge: 1.5 times the mark length.
				Assert.Equal(Color.FromArgb(0, 128, 0), bitmap.GetPixel(298, 20));
				// The diagonal from the top-left to the bottom-right of the 300 by 50 bar passes
				// through its centre (150, 25); (150, 10) lies well off it and shows the
				// background.
				Assert.Equal(Color.FromArgb(255, 0, 255), bitmap.GetPixel(150, 25));
				Assert.Equal(Color.FromArgb(236, 233, 216), bitmap.GetPixel(150, 10));
			}
			File.Delete(path);
		}

		[Fact]
		public void DragKeysAndShiftKeysMoveAndResize()
		{
			using (Ruler ruler = ShowRuler()) {
				// Pressing at (10, 10) and moving with the left button held to (30, 25) shifts the
				// ruler by the pointer's travel of (20, 15), from (100, 100) to (120, 115). A move
				// with no button held changes nothing.
				Call(ruler, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
				Call(ruler, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
				Assert.Equal(new Point(120, 115), ruler.Location);
				Call(ruler, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 60, 60, 0));
				Assert.Equal(new Point(120, 115), ruler.Location);
				// Plain arrows move the ruler by one pixel and Shift with an arrow resizes it by
				// one. Right and Up give (121, 114), Shift+Down makes the height 51 and Shift+Left
				// makes the width 299.
				Key(ruler, Keys.Right);
				Key(ruler, Keys.Up);
				Key(ruler, Keys.Shift | Keys.Down);
				Key(ruler, Keys.Shift | Keys.Left);
				Assert.Equal(new Rectangle(121, 114, 299, 51), ruler.Bounds);
				// The tooltip joins location and size with CRLF, while the tray text uses a bare
				// LF and starts with the program name; the Setting follows the new bounds too.
				Assert.Equal("{X=121,Y=114}\r\n{Width=299, Height=51}", Get<ToolTip>(ruler, "toolTip").GetToolTip(ruler));
				Assert.Equal("DesktopRuler\n{X=121,Y=114}\n{Width=299, Height=51}", Get<NotifyIcon>(ruler, "notifyIcon").Text);
				Assert.Equal(new Rectangle(121, 114, 299, 51), new Rectangle(SettingOf(ruler).Location, SettingOf(ruler).Size));
			}
		}

		[Fact]
		public void HitTestGivesCornersBeforeEdges()
		{
			// WindowsRuler is needed here because only it gives the ruler's interior the Windows
			// answer of HTCLIENT.
			using (Ruler ruler = new WindowsRuler()) {
				ruler.Show();
				Application.DoEvents();
				// These are the Windows hit-test codes: 13 top-left, 12 top, 14 top-right, 16
				// bottom-left, 15 bottom, 17 bottom-right, 10 left, 11 right and 1 client. (6, 2)
				// still counts as the corner, so the corner zone runs further along an edge than
				// the edge band is deep.
				Assert.Equal(13, HitTest(ruler, 2, 2));
				Assert.Equal(13, HitTest(ruler, 6, 2));
				Assert.Equal(12, HitTest(ruler, 150, 2));
				Assert.Equal(14, HitTest(ruler, 297, 2));
				Assert.Equal(16, HitTest(ruler, 2, 47));
				Assert.Equal(17, HitTest(ruler, 297, 47));
				Assert.Equal(15, HitTest(ruler, 150, 47));
				Assert.Equal(10, HitTest(ruler, 2, 25));
				Assert.Equal(11, HitTest(ruler, 297, 25));
				Assert.Equal(1, HitTest(ruler, 150, 25));
				// Menu item 6 fixes the ruler, after which even a corner point reads as client, so
				// no edge offers resizing.
				Menu(ruler, 6).PerformClick();
				Assert.Equal(1, HitTest(ruler, 2, 2));
			}
		}

		[Fact]
		public void WheelChangesOpacityBy5PercentWithinBounds()
		{
			using (Ruler ruler = ShowRuler()) {
				// The default of 0.8 plus one notch of 5% gives 0.85. Five more notches would
				// reach 1.10 but stop at 1.0, 25 notches down stop at 0.0 instead of going
				// negative, and a further notch down changes nothing.
				Wheel(ruler, 1);
				Assert.Equal(0.85, ruler.Opacity, 3);
				Assert.Equal("不透明度 : 85%", Get<ToolTip>(ruler, "toolTip").GetToolTip(ruler));
				Wheel(ruler, 5);
				Assert.Equal(1.0, SettingOf(ruler).Opacity);
				Wheel(ruler, -25);
				Assert.Equal(0.0, SettingOf(ruler).Opacity);
				Wheel(ruler, -1);
				Assert.Equal(0.0, SettingOf(ruler).Opacity);
			}
		}

		[Fact]
		public void FixedRulerNeitherMovesNorResizesNorFades()
		{
			using (Ruler ruler = ShowRuler()) {
				NotifyIcon notifyIcon = Get<NotifyIcon>(ruler, "notifyIcon");
				Icon normal = notifyIcon.Icon;
				// Turns fixed mode on: the item becomes checked, the tray icon changes and the
				// tray text gains the fixed marker.
				Menu(ruler, 6).PerformClick();
				Assert.True(Menu(ruler, 6).Checked);
				Assert.NotSame(normal, notifyIcon.Icon);
				Assert.Contains("位置固定中", notifyIcon.Text);
				// Arrow keys, Shift with an arrow, the wheel and a drag must all leave the bounds
				// and opacity as they were.
				Key(ruler, Keys.Right);
				Key(ruler, Keys.Shift | Keys.Right);
				Wheel(ruler, 1);
				Call(ruler, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
				Call(ruler, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
				Assert.Equal(new Rectangle(100, 100, 300, 50), ruler.Bounds);
				Assert.Equal(0.8, SettingOf(ruler).Opacity);
				// While the ruler is fixed, the drag's move only puts the pointer's client
				// position, "30, 25", in the tooltip.
				Assert.Equal("30, 25", Get<ToolTip>(ruler, "toolTip").GetToolTip(ruler));
				// A second click turns fixed mode off and removes the marker from the tray text,
				// so a plain Right moves the ruler again, to 101.
				Menu(ruler, 6).PerformClick();
				Assert.DoesNotContain("位置固定中", notifyIcon.Text);
				Key(ruler, Keys.Right);
				Assert.Equal(101, ruler.Left);
			}
		}

		[Fact]
		public void OptionsOkAppliesEveryPartToTheRuler()
		{
			using (Ruler ruler = ShowRuler())
			using (Timer timer = OnDialog<Option>(option => {
				Get<NumericUpDown>(option, "xLocationValue").Value = 150;
				Get<NumericUpDown>(option, "yLocationValue").Value = 160;
				Get<NumericUpDown>(option, "widthValue").Value = 200;
				Get<NumericUpDown>(option, "heightValue").Value = 40;
				Get<CheckBox>(option, "topMostEnabled").Checked = true;
				Get<TrackBar>(option, "rulerOpacityValue").Value = 50;
				Get<Panel>(option, "rulerColorView").BackColor = Color.FromArgb(10, 20, 30);
				// A click near the preview's bottom edge picks that edge.
				Panel preview = Get<Panel>(option, "previewArea");
				Call(preview, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, preview.Width / 2, preview.Height - 5, 0));
				// What the colour and font dialogs leave in their views; the next edit saves them.
				Get<Panel>(option, "borderColorView").BackColor = Color.FromArgb(1, 2, 3);
				Get<Panel>(option, "markerColorView").BackColor = Color.FromArgb(4, 5, 6);
				Get<Panel>(option, "numericColorView").BackColor = Color.FromArgb(7, 8, 9);
				Get<TextBox>(option, "numericFontView").Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
				Get<CheckBox>(option, "borderEnabled").Checked = true;
				Get<NumericUpDown>(option, "borderSizeValue").Value = 3;
				Get<CheckBox>(option, "markerEnabled").Checked = true;
				Get<NumericUpDown>(option, "markerIntervalValue").Value = 20;
				Get<NumericUpDown>(option, "markerSizeValue").Value = 7;
				Get<CheckBox>(option, "numericEnabled").Checked = true;
				Get<NumericUpDown>(option, "numericIntervalValue").Value = 50;
				Get<NumericUpDown>(option, "numericOffsetValue").Value = -2;
				Get<Button>(option, "okButton").PerformClick();
			})) {
				// Double-clicking the ruler opens the Option dialog modally. The call returns only
				// after the lambda above clicks OK, so every assertion after it sees the applied
				// settings.
				Call(ruler, "OnDoubleClick", EventArgs.Empty);
				Setting s = SettingOf(ruler);
				Assert.Equal(new Rectangle(150, 160, 200, 40), ruler.Bounds);
				Assert.True(ruler.TopMost);
				Assert.Equal(0.5, ruler.Opacity, 3);
				Assert.Equal(Color.FromArgb(10, 20, 30), s.RulerColor.ToColor());
				Assert.Equal(Color.FromArgb(10, 20, 30), ruler.BackColor);
				// The preview click picked the bottom edge, so every edge edit landed on Bottom
				// and Top keeps its defaults.
				Assert.False(s.Top.Border.Enabled);
				EdgeSetting bottom = s.Bottom;
				Assert.True(bottom.Border.Enabled && bottom.Marker.Enabled && bottom.Numeric.Enabled);
				Assert.Equal(new[] { 3, 20, 7, 50, -2 }, new[] { bottom.Border.Size, bottom.Marker.Interval, bottom.Marker.Size, bottom.Numeric.Interval, bottom.Numeric.Offset });
				Assert.Equal(new[] { Color.FromArgb(1, 2, 3), Color.FromArgb(4, 5, 6), Color.FromArgb(7, 8, 9) },
					new[] { bottom.Border.Color.ToColor(), bottom.Marker.Color.ToColor(), bottom.Numeric.Color.ToColor() });
				// The font set on the view's text box is carried into the setting's FontData.
				Assert.Equal(12, bottom.Numeric.Font.Size);
				Assert.True(bottom.Numeric.Font.Bold);
			}
		}

		[Fact]
		public void OptionsCancelLeavesTheRulerAsItWas()
		{
			using (Ruler ruler = ShowRuler()) {
				// Keeps the Setting instance the ruler holds before the dialog opens.
				Setting before = SettingOf(ruler);
				using (Timer timer = OnDialog<Option>(option => {
					Get<NumericUpDown>(option, "xLocationValue").Value = 150;
					Get<CheckBox>(option, "borderEnabled").Checked = true;
					Get<Button>(option, "cancelButton").PerformClick();
				})) {
					// Item 4 opens the same dialog, whose edits are then thrown away by Cancel.
					Menu(ruler, 4).PerformClick();
				}
				// Cancel leaves the very same Setting object in place, unedited, and the ruler
				// unmoved.
				Assert.Same(before, SettingOf(ruler));
				Assert.False(before.Top.Border.Enabled);
				Assert.Equal(new Point(100, 100), ruler.Location);
			}
		}

		[Fact]
		public void OpenListsRulerFilesAndLoadsThePickedOne()
		{
			Directory.CreateDirectory(AppFile("rulers"));
			Setting setting = new Setting();
			setting.Location = new Point(30, 40);
			setting.Size = new Size(120, 60);
			Setting.SaveXml(setting, AppFile("rulers/a.ruler"));
			Setting.SaveXml(new Setting(), AppFile("rulers/b.ruler"));
			File.WriteAllText(AppFile("rulers/notes.txt"), "");
			// The expected names come from the same GetFiles query, so the test does not depend on
			// the order in which the file system lists them. The *.ruler pattern leaves out
			// notes.txt.
			string[] listed = Array.ConvertAll(new DirectoryInfo(AppFile("rulers")).GetFiles("*.ruler"), f => f.Name);
			using (Ruler ruler = ShowRuler()) {
				MenuItem open = Menu(ruler, 0);
				// Popping the submenu twice must still yield just the two files, a separator and
				// the open-file item, so each popup rebuilds the list rather than appending to it.
				Call(open, "OnPopup", EventArgs.Empty);
				Call(open, "OnPopup", EventArgs.Empty);
				Assert.Equal(new[] { listed[0], listed[1], "-", "ファイルを開く(&O)..." }, Array.ConvertAll(open.MenuItems.Cast<MenuItem>().ToArray(), m => m.Text));
				// Picking a.ruler loads its bounds into the ruler.
				open.MenuItems[Array.IndexOf(listed, "a.ruler")].PerformClick();
				Assert.Equal(new Rectangle(30, 40, 120, 60), ruler.Bounds);
			}
		}

		[Fact]
		public void SaveIsDisabledUntilAPathIsKnownThenOverwritesIt()
		{
			string path = Path.GetTempFileName();
			using (Ruler ruler = ShowRuler()) {
				// Before any path is known, the popup disables item 1, the save item.
				Call(ruler.ContextMenu, "OnPopup", EventArgs.Empty);
				Assert.False(Menu(ruler, 1).Enabled);
				// Saving to a path makes it the known one, so the next popup enables Save.
				// Clicking Save after Down then rewrites that file with y at 101.
				Call(ruler, "SaveRuler", path);
				Call(ruler.ContextMenu, "OnPopup", EventArgs.Empty);
				Assert.True(Menu(ruler, 1).Enabled);
				Key(ruler, Keys.Down);
				Menu(ruler, 1).PerformClick();
			}
			Assert.Equal(new Point(100, 101), Setting.LoadXml(path).Location);
			File.Delete(path);
		}

		[Fact]
		public void ExitWritesCurrentRulerWhichTheNextStartLoads()
		{
			// Item 10 exits, disposing the ruler and writing its state, so the next start opens at
			// (99, 100). A plain Close saves too, so the width of 301 also comes back.
			Ruler ruler = ShowRuler();
			Key(ruler, Keys.Left);
			Menu(ruler, 10).PerformClick();
			Assert.True(ruler.IsDisposed);
			ruler = ShowRuler();
			Assert.Equal(new Point(99, 100), ruler.Location);
			Key(ruler, Keys.Shift | Keys.Right);
			ruler.Close();
			ruler = ShowRuler();
			Assert.Equal(new Rectangle(99, 100, 301, 50), ruler.Bounds);
			ruler.Close();
		}

		[Fact]
		public void TrayIconActivatesOpensOptionsAndExits()
		{
			Ruler ruler = ShowRuler();
			NotifyIcon notifyIcon = Get<NotifyIcon>(ruler, "notifyIcon");
			// Without a window manager Activate has no effect to see, so check whom it reaches.
			object key = typeof(NotifyIcon).GetField("DoubleClickEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
			Delegate doubleClick = Get<System.ComponentModel.EventHandlerList>(notifyIcon, "events")[key];
			Assert.Same(ruler, doubleClick.Target);
			Assert.Equal("notifyIcon_DoubleClick", doubleClick.Method.Name);
			Call(notifyIcon, "OnDoubleClick", EventArgs.Empty);
			bool opened = false;
			using (Timer timer = OnDialog<Option>(option => { opened = true; option.Close(); })) {
				// The tray menu's first item opens the Option dialog, which the lambda records and
				// closes; its third item exits, disposing the ruler and writing current.ruler.
				notifyIcon.ContextMenu.MenuItems[0].PerformClick();
			}
			Assert.True(opened);
			notifyIcon.ContextMenu.MenuItems[2].PerformClick();
			Assert.True(ruler.IsDisposed);
			Assert.True(File.Exists(AppFile("current.ruler")));
		}
	}
}
