/*
 * Scans the process arguments anew on every property read, matching switches case-insensitively.
 */
using System;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// コマンドライン引数の取得を行います。
	/// </summary>
	public class CommandLineArgsAccessor
	{
		/// <summary>
		/// 拡大鏡の起動要求が行われたかどうかを取得します。
		/// </summary>
		public static bool IsMagnifierRequest
		{
			get
			{
				string[] args = System.Environment.GetCommandLineArgs();
				foreach (string arg in args) {
					// The first element is the executable path; "-m" and "-M" both match.
					if (arg.ToLower().Equals("-m")) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// デフォルトの定規を取得します。
		/// </summary>
		public static string DefaultRulerName
		{
			get
			{
				string[] args = System.Environment.GetCommandLineArgs();
				foreach (string arg in args) {
					if (arg.ToLower().StartsWith("-r:")) {
						// Strips only the three-character prefix and keeps the value's case, e.g.
						// "-R:Inch" gives "Inch". The first match wins, and "" is returned when
						// there is none.
						return arg.Substring(3);
					}
				}
				return "";
			}
		}
	}
}
