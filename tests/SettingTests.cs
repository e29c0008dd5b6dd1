/*
 * Checks that Setting.SaveXml and Setting.LoadXml carry every part of a ruler through a file, and
 * that LoadXml falls back to defaults when the file is broken or missing.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace Zalbemex.Tools.DesktopRuler.Tests
{
	public class SettingTests
	{
		/// <summary>
		/// A fixed order of the six edges, used to pair each saved edge with its loaded
		/// counterpart.
		/// </summary>
		private static EdgeSetting[] Edges(Setting s)
		{
			return new[] { s.Top, s.Bottom, s.Left, s.Right, s.LeftTopToRightBottom, s.RightTopToLeftBottom };
		}

		[Fact]
		public void SaveXmlAndLoadXmlKeepEveryPart()
		{
			Setting setting = new Setting();
			setting.RulerColor = new RGBColor(1, 2, 3);
			setting.Opacity = 0.35;
			setting.TopMost = true;
			setting.Location = new Point(-20, 30);
			setting.Size = new Size(400, 70);
			EdgeSetting[] edges = Edges(setting);
			// Every value depends on the edge's index, so two edges swapped or merged on load
			// would fail the comparison. Enabled alternates between border and marker, and the two
			// FontData flags vary with i % 2 and i % 3, so all four combinations of them appear
			// across i = 0 to 3.
			for (int i = 0; i < edges.Length; i++) {
				edges[i].Border.Enabled = i % 2 == 0;
				edges[i].Border.Size = i + 2;
				edges[i].Border.Color = new RGBColor(i, 10, 20);
				edges[i].Marker.Enabled = i % 2 == 1;
				edges[i].Marker.Interval = i + 3;
				edges[i].Marker.Size = i + 4;
				edges[i].Marker.Color = new RGBColor(30, i, 40);
				edges[i].Numeric.Enabled = true;
				edges[i].Numeric.Interval = i + 50;
				// Negative offsets, down to -5, must survive the round trip too.
				edges[i].Numeric.Offset = -i;
				edges[i].Numeric.Font = new FontData("Serif " + i, 8 + i, i % 2 == 0, i % 3 == 0);
				edges[i].Numeric.Color = new RGBColor(50, 60, i);
			}
			string path = Path.GetTempFileName();
			Setting.SaveXml(setting, path);
			Setting loaded = Setting.LoadXml(path);
			File.Delete(path);

			Assert.Equal(Color.FromArgb(1, 2, 3), loaded.RulerColor.ToColor());
			Assert.Equal(0.35, loaded.Opacity);
			Assert.True(loaded.TopMost);
			// A negative X location survives the round trip.
			Assert.Equal(new Rectangle(-20, 30, 400, 70), new Rectangle(loaded.Location, loaded.Size));
			EdgeSetting[] loadedEdges = Edges(loaded);
			for (int i = 0; i < edges.Length; i++) {
				EdgeSetting a = edges[i], b = loadedEdges[i];
				Assert.Equal(new object[] { a.Border.Enabled, a.Border.Size, a.Border.Color.ToColor() }, new object[] { b.Border.Enabled, b.Border.Size, b.Border.Color.ToColor() });
				Assert.Equal(new object[] { a.Marker.Enabled, a.Marker.Interval, a.Marker.Size, a.Marker.Color.ToColor() }, new object[] { b.Marker.Enabled, b.Marker.Interval, b.Marker.Size, b.Marker.Color.ToColor() });
				Assert.Equal(new object[] { a.Numeric.Enabled, a.Numeric.Interval, a.Numeric.Offset, a.Numeric.Color.ToColor() }, new object[] { b.Numeric.Enabled, b.Numeric.Interval, b.Numeric.Offset, b.Numeric.Color.ToColor() });
				// Fonts are compared by their string form rather than by FontData equality.
				Assert.Equal(a.Numeric.Font.ToString(), b.Numeric.Font.ToString());
			}
		}

		[Fact]
		public void LoadXmlGivesDefaultsForAMissingOrBrokenFile()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "<not a ruler");
			// Unparsable XML and a missing file both give the same defaults: 300 by 50 at (100,
			// 100), 80% opacity, ruler colour (236, 233, 216) and no top border.
			foreach (Setting setting in new[] { Setting.LoadXml(path), Setting.LoadXml(path + ".missing") }) {
				Assert.Equal(new Rectangle(100, 100, 300, 50), new Rectangle(setting.Location, setting.Size));
				Assert.Equal(0.8, setting.Opacity);
				Assert.Equal(Color.FromArgb(236, 233, 216), setting.RulerColor.ToColor());
				Assert.False(setting.Top.Border.Enabled);
			}
			File.Delete(path);
		}
	}
}
