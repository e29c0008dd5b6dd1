/*
 * Returns the executable's directory with a trailing separator, so callers can append a file name
 * directly, as in AppPath() + "magnifier.setting".
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// アプリケーションの実行環境を定数的に提供します。
	/// </summary>
	public class Environment
	{
		/// <summary>
		/// アプリケーションのディレクトリパスを取得します。
		/// </summary>
		public static string AppPath()
		{
			string path = Path.GetDirectoryName(Application.ExecutablePath);
			if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) {
				path += Path.DirectorySeparatorChar.ToString();
			}
			return path;
		}
	}
}
