/*
 * Serializable record of the magnifier window's location, size and ratio, stored as a SOAP XML
 * file through SoapFormatter. Loading falls back to the constructor defaults when the file cannot
 * be read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// 拡大鏡の設定を表します。
	/// </summary>
	[Serializable]
	public class MagnifierSetting
	{
		private Point location;
		private Size size;
		private int ratio;

		/// <summary>
		/// デフォルト値で初期化します。
		/// </summary>
		public MagnifierSetting()
		{
			// Defaults: window at (100,100), 200×200, ratio 8 (shown as 800%).
			Location = new Point(100, 100);
			Size = new Size(200, 200);
			Ratio = 8;
		}

		/// <summary>
		/// 位置を取得または設定します。
		/// </summary>
		public Point Location
		{
			get { return location; }
			set { location = value; }
		}

		/// <summary>
		/// サイズを取得または設定します。
		/// </summary>
		public Size Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// 倍率を取得または設定します。
		/// </summary>
		public int Ratio
		{
			get { return ratio; }
			set { ratio = value; }
		}

		/// <summary>
		/// 設定を読み込みます。
		/// </summary>
		/// <param name="fullpath">設定ファイルパス</param>
		/// <returns>読み込んだ設定</returns>
		public static MagnifierSetting LoadXml(string fullpath)
		{
			try {
				using (Stream stream = File.OpenRead(fullpath)) {
					SoapFormatter soap = new SoapFormatter();
					// SoapFormatter restores the private fields by name, so renaming a field makes
					// existing files fail to load and fall back to defaults.
					MagnifierSetting s = (MagnifierSetting)soap.Deserialize(stream);
					soap = null;
					return s;
				}
			}
			catch {
				// Any exception, including a missing file, malformed XML or a wrong stored type,
				// returns fresh defaults.
				return new MagnifierSetting();
			}
		}

		/// <summary>
		/// 設定を保存します。
		/// </summary>
		/// <param name="setting">設定</param>
		/// <param name="fullpath">設定ファイルパス</param>
		public static void SaveXml(MagnifierSetting setting, string fullpath)
		{
			// File.Create truncates an existing file before the new settings are written.
			using (Stream stream = File.Create(fullpath)) {
				SoapFormatter soap = new SoapFormatter();
				soap.Serialize(stream, setting);
				soap = null;
			}
		}
	}
}
