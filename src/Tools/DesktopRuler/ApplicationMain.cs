/*
 * Entry point that runs the Ruler form with visual styles. Any exception escaping the message loop
 * ends the program after an error box showing the product version and stack trace. STAThread is
 * needed for clipboard use.
 */
using System;
using System.Windows.Forms;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// ApplicationMain の概要の説明です。
	/// </summary>
	public class ApplicationMain
	{
		[STAThread]
		static void Main()
		{
			// Main処理
			try {
				Application.EnableVisualStyles();

				Application.Run(new Ruler());
			}
			catch (Exception ex) {
				string message = 
					"例外が発生したため、プログラムを終了します。\nご不便をおかけして申し訳ありません。\n\n" + Application.ProductName + " version " + Application.ProductVersion + 
"\n\n" + ex.ToString() + "\n\n* Ctrl + C でこの情報をクリップボードにコピーできます。";
				MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
