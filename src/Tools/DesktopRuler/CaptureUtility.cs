using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// デスクトップのキャプチャを行うユーティリティです。
	/// </summary>
	public class CaptureUtility
	{
		/// <summary>
		/// Displayへのハンドルを取得する(user32.dll 関数).
		/// </summary>
		/// <param name="hwnd">ウィンドウ ハンドル</param>
		/// <returns>Displayへのハンドル</returns>
		[DllImport("user32.dll")]
		private static extern IntPtr GetDC(IntPtr hwnd);

		/// <summary>
		/// メモリ・デバイス コンテキスト領域の指定領域を、直接デバイス上にコピーする(gdi32.dll 関数).
		/// </summary>
		/// <param name="hDestDC">描画先へのデバイス コンテキスト</param>
		/// <param name="nDestLeft">描画先の領域(長方形)の左上隅のx座標</param>
		/// <param name="nDestTop">描画先の領域(長方形)の左上隅のy座標</param>
		/// <param name="nWidth">描画元および描画先の領域(長方形)の幅</param>
		/// <param name="nHeight">描画元および描画先の領域(長方形)の高さ</param>
		/// <param name="hSrcDC">描画元へのデバイス コンテキスト</param>
		/// <param name="xSrc">描画元の領域(長方形)の左上隅のx座標</param>
		/// <param name="ySrc">描画元の領域(長方形)の左上隅のy座標</param>
		/// <param name="dwRop">ラスタ オペレーション コード</param>
		/// <returns>コピーを行ったかどうかを表す値</returns>
		[DllImport("gdi32.dll")]
		private static extern int BitBlt(IntPtr hDestDC, 
			int nDestLeft, int nDestTop, int nWidth, int nHeight, 
			IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

		/// <summary>
		/// Displayへのハンドルを解放する(user32.dll 関数).
		/// </summary>
		/// <param name="hwnd">ウィンドウ ハンドル</param>
		/// <param name="hdc">解放するデバイス コンテキスト</param>
		/// <returns>解放したかどうかを表す値</returns>
		[DllImport("user32.dll")]
		private static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);

		/// <summary>
		/// 指定された矩形領域を取得します。
		/// </summary>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="width">幅</param>
		/// <param name="height">高さ</param>
		/// <returns>キャプチャ画像</returns>
		public static Bitmap CaptureScreen(int x, int y, int width, int height)
		{
			// 保存用 Bitmap
			Bitmap bitmap = new Bitmap(width, height);
			// The caller owns the returned bitmap and must dispose it.
			Graphics gSaver = Graphics.FromImage(bitmap);
			// Between GetHdc and ReleaseHdc the Graphics is locked, so nothing may be drawn
			// through gSaver in that span.
			IntPtr hdcSaver = gSaver.GetHdc();
    
			// Display hDC
			IntPtr hdc = GetDC(IntPtr.Zero);
    
			// キャプチャ
			BitBlt(hdcSaver, 0, 0, bitmap.Width, bitmap.Height, hdc, x, y, 0x40000000 | 0x00CC0020);
			// The bitmap's DC must be released before the Graphics is disposed and the bitmap is
			// returned. The screen DC is released with the same null window handle it was obtained
			// with.
			gSaver.ReleaseHdc(hdcSaver);
			gSaver.Dispose();
    
			// Display hDC 破棄
			ReleaseDC(IntPtr.Zero, hdc);
			gSaver = null;
    
			// キャプチャした imageを戻り値とする。
			return bitmap;
		}

	}
}
