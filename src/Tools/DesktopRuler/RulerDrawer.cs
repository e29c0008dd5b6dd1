/*
 * Paints a ruler onto a Windows Forms control from a Setting tree. Draw(Graphics) first fills the
 * whole control with the ruler color. It then draws plain tick marks for the six EdgeSetting
 * entries (top, bottom, left, right and the two corner-to-corner diagonals), then the numbered
 * ticks with their labels, then the borders, so each later layer paints over the earlier ones.
 * Every helper returns at once when its part is disabled, and otherwise creates and disposes its
 * own brush, pen and font on each call. The parameterless Draw makes a Graphics for the control
 * itself, while the other overload draws onto a Graphics that the caller passes in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// 設定情報等から実際にフォームに定規を描画するクラス
	/// </summary>
	public class RulerDrawer
	{
		/// <summary>カレントのコントロール</summary>
		private Control control;
		/// <summary>設定情報</summary>
		private Setting setting;
		/// <summary>マーカーを線幅の何倍大きく表示するか</summary>
		private readonly float RatioOfLineAtNumber = 1.5f;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="control">カレントのコントロール</param>
		/// <param name="setting">設定情報</param>
		public RulerDrawer(Control control, Setting setting)
		{
			// Only references are kept. Draw reads the setting again on every call, so edits made
			// to the same Setting object appear at the next redraw without building a new drawer.
			this.control = control;
			this.setting = setting;
		}

		/// <summary>
		/// カレントのコントロールに定規を描画する
		/// </summary>
		public void Draw()
		{
			// CreateGraphics paints outside the control's Paint cycle; the using block disposes
			// the Graphics once painting is done.
			using(Graphics g = this.control.CreateGraphics())
			{
				this.Draw(g);
			}
			System.GC.Collect();
		}

		/// <summary>
		/// カレントのコントロールに定規を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		public void Draw(Graphics g)
		{
			// 設定値から背景を隠す
			this.control.BackColor = this.setting.RulerColor.ToColor();
			// 設定情報を毎度呼ぶのが面倒なので当該ローカル変数に格納しておく
			Control ctrl = this.control;
			Setting st = setting;
			// 背景を塗りつぶす
			g.Clear(setting.RulerColor.ToColor());
			// 目盛りを表示する
			this.DrawHorizontalMarker(g, st.Top.Marker, 0, ctrl.Width);
			// Bottom ticks start Size pixels above the bottom so that they end flush with the
			// edge: with Height 50 and Size 5, each tick covers y 45 to 49.
			this.DrawHorizontalMarker(g, st.Bottom.Marker, ctrl.Height - st.Bottom.Marker.Size, ctrl.Width);
			this.DrawVerticalMarker(g, st.Left.Marker, 0, ctrl.Height);
			// The right edge uses the same flush placement, measured from Width instead of Height.
			this.DrawVerticalMarker(g, st.Right.Marker, ctrl.Width - st.Right.Marker.Size, ctrl.Height);
			// The diagonals run from corner to corner, so their length and their tick spacing
			// follow the control's current size.
			this.DrawDiagonalRightDownMarker(g, st.LeftTopToRightBottom.Marker, 0, 0, ctrl.Width, ctrl.Height);
			// This diagonal is passed right to left (beginX is Width and endX is 0), which is the
			// direction the left-down helper's loop condition expects.
			this.DrawDiagonalLeftDownMarker(g, st.RightTopToLeftBottom.Marker, ctrl.Width, 0, 0, ctrl.Height);
			// 目盛り値を表示する
			this.DrawTopNumeric(g, st.Top.Numeric, 0, st.Top.Marker.Size, ctrl.Width);
			// Bottom and right labels receive the far edge coordinate (Height or Width) and work
			// inward from it, whereas top and left receive 0.
			this.DrawBottomNumeric(g, st.Bottom.Numeric, ctrl.Height, st.Bottom.Marker.Size, ctrl.Width);
			this.DrawLeftNumeric(g, st.Left.Numeric, 0, st.Left.Marker.Size, ctrl.Height);
			this.DrawRightNumeric(g, st.Right.Numeric, ctrl.Width, st.Right.Marker.Size, ctrl.Height);
			// The diagonal label helpers take the diagonal's marker Size and scale it by
			// RatioOfLineAtNumber to get the length of their own ticks.
			this.DrawLeftTopToRightBottomNumeric(g, st.LeftTopToRightBottom.Numeric, st.LeftTopToRightBottom.Marker.Size, 0, 0, ctrl.Width, ctrl.Height);
			this.DrawRightTopToLeftBottomNumeric(g, st.RightTopToLeftBottom.Numeric, st.RightTopToLeftBottom.Marker.Size, ctrl.Width, 0, 0, ctrl.Height);
			// 境界線を表示する
			this.DrawBorder(g, st.Top.Border, 0, 0, ctrl.Width, st.Top.Border.Size);
			// Borders are drawn last so they cover ticks and labels along the edges. The bottom
			// and right rectangles are moved inward by the border Size so they stay inside the
			// control.
			this.DrawBorder(g, st.Bottom.Border, 0, ctrl.Height - st.Bottom.Border.Size, ctrl.Width, st.Bottom.Border.Size);
			this.DrawBorder(g, st.Left.Border, 0, 0, st.Left.Border.Size, ctrl.Height);
			this.DrawBorder(g, st.Right.Border, ctrl.Width - st.Right.Border.Size, 0, st.Right.Border.Size, ctrl.Height);
			// Diagonal borders are straight lines from corner to corner, drawn with a pen whose
			// width is the border Size.
			this.DrawDiagonalBorder(g, st.LeftTopToRightBottom.Border, 0, 0, ctrl.Width, ctrl.Height);
			this.DrawDiagonalBorder(g, st.RightTopToLeftBottom.Border, ctrl.Width, 0, 0, ctrl.Height);
		}

		/// <summary>
		/// 長方形の境界線を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">境界線の設定情報</param>
		/// <param name="x">線の開始x座標</param>
		/// <param name="y">線の開始y座標</param>
		/// <param name="width">線幅</param>
		/// <param name="height">線高さ</param>
		private void DrawBorder(Graphics g, BorderSetting setting, int x, int y, int width, int height)
		{
			// Returning here, before any brush is created, means a disabled part costs nothing;
			// every helper below starts with the same check.
			if(!setting.Enabled)
			{
				return;
			}

			// The rectangle's thickness perpendicular to its edge is Border.Size, because Draw
			// passes that value as the height for top and bottom and as the width for left and
			// right.
			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			g.FillRectangle(brush, x, y, width, height);
			brush.Dispose();
		}

		/// <summary>
		/// 斜線の境界線を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">境界線の設定情報</param>
		/// <param name="beginX">線の開始x座標</param>
		/// <param name="beginY">線の開始y座標</param>
		/// <param name="endX">線の終了x座標</param>
		/// <param name="endY">線の終了y座標</param>
		private void DrawDiagonalBorder(Graphics g, BorderSetting setting, int beginX, int beginY, int endX, int endY)
		{
			if(!setting.Enabled)
			{
				return;
			}

			Pen pen = new Pen(setting.Color.ToColor(), setting.Size);
			g.DrawLine(pen, beginX, beginY, endX, endY);
			pen.Dispose();
		}

		/// <summary>
		/// 横方向の目盛りを描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛りの設定情報</param>
		/// <param name="y">y座標</param>
		/// <param name="width">線幅</param>
		private void DrawHorizontalMarker(Graphics g, MarkerSetting setting, int y, int width)
		{
			if(!setting.Enabled)
			{
				return;
			}

			// Draws one tick per Interval starting at x 0, each 1 px wide and Size px tall; a
			// width of 300 with Interval 10 gives ticks at 0, 10 and so on up to 290. Interval
			// must be positive for this loop to end.
			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			for(int x = 0; x < width; x += setting.Interval)
			{
				g.FillRectangle(brush, x, y, 1, setting.Size);
			}
			brush.Dispose();
		}

		/// <summary>
		/// 縦方向の目盛りを描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛りの設定情報</param>
		/// <param name="x">x座標</param>
		/// <param name="height">線高</param>
		private void DrawVerticalMarker(Graphics g, MarkerSetting setting, int x, int height)
		{
			if(!setting.Enabled)
			{
				return;
			}

			// Vertical counterpart of the horizontal helper: ticks sit at y 0, Interval,
			// 2×Interval and so on below height, each Size px wide and 1 px tall.
			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			for(int y = 0; y < height; y += setting.Interval)
			{
				g.FillRectangle(brush, x, y, setting.Size, 1);
			}
			brush.Dispose();
		}

		/// <summary>
		/// 斜線の目盛り(右下方向)を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛りの設定情報</param>
		/// <param name="beginX">目盛りの開始線のx座標</param>
		/// <param name="beginY">目盛りの開始線のy座標</param>
		/// <param name="endX">目盛りの終了線のx座標</param>
		/// <param name="endY">目盛りの終了線のy座標</param>
		private void DrawDiagonalRightDownMarker(Graphics g, MarkerSetting setting, int beginX, int beginY, int endX, int endY)
		{
			if(!setting.Enabled)
			{
				return;
			}

			// Walks along the diagonal in steps of exactly Interval pixels: dividing the x and y
			// runs by distance/Interval gives a per-step move whose length is Interval. Each tick
			// is drawn perpendicular to the diagonal and Size long, using the unit normal (-dy,
			// dx)/distance scaled by Size.
			Pen pen = new Pen(setting.Color.ToColor());
			double distance = Math.Sqrt(Math.Pow(endX - beginX, 2) + Math.Pow(endY - beginY, 2));
			double divCount = distance / setting.Interval;
			double unitWidth = (endX - beginX) / divCount;
			double unitHeight = (endY - beginY) / divCount;
			// For a 300x50 control the distance is about 304.1. With Interval 10, each step moves
			// about 9.86 in x and 1.64 in y, and with Size 5 the tick ends about 0.82 left of and
			// 4.93 below its start.
			double unitWidthOffset = (endY - beginY) / distance * setting.Size;
			double unitHeightOffset = (endX - beginX) / distance * setting.Size;
			double gx = beginX;
			double gy = beginY;
			// The do-while always draws the tick at the starting corner, then stops as soon as
			// either coordinate passes the end corner.
			do
			{
				g.DrawLine(pen, (float)gx, (float)gy, (float)(gx - unitWidthOffset), (float)(gy + unitHeightOffset));
				gx += unitWidth;
				gy += unitHeight;
			} while(endX >= gx && endY >= gy);
			pen.Dispose();
		}

		/// <summary>
		/// 斜線の目盛り(左下方向)を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛りの設定情報</param>
		/// <param name="beginX">目盛りの開始線のx座標</param>
		/// <param name="beginY">目盛りの開始線のy座標</param>
		/// <param name="endX">目盛りの終了線のx座標</param>
		/// <param name="endY">目盛りの終了線のy座標</param>
		private void DrawDiagonalLeftDownMarker(Graphics g, MarkerSetting setting, int beginX, int beginY, int endX, int endY)
		{
			if(!setting.Enabled)
			{
				return;
			}

			// Same stepping as the right-down helper, but x decreases from beginX toward endX.
			// That is why the loop tests gx >= endX, and why both offsets are positive so the tick
			// points down and to the right.
			Pen pen = new Pen(setting.Color.ToColor());
			double distance = Math.Sqrt(Math.Pow(endX - beginX, 2) + Math.Pow(endY - beginY, 2));
			double divCount = distance / setting.Interval;
			double unitWidth = (endX - beginX) / divCount;
			double unitHeight = (endY - beginY) / divCount;
			double unitWidthOffset = (endY - beginY) / distance * setting.Size;
			double unitHeightOffset = (beginX - endX) / distance * setting.Size;
			double gx = beginX;
			double gy = beginY;
			do
			{
				g.DrawLine(pen, (float)gx, (float)gy, (float)(gx + unitWidthOffset), (float)(gy + unitHeightOffset));
				gx += unitWidth;
				gy += unitHeight;
			} while(gx >= endX && endY >= gy);
			pen.Dispose();
		}

		/// <summary>
		/// 上下にオフセットをつけず、目盛りの値を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="y">目盛り値の開始y座標</param>
		/// <param name="width">コントロールの横幅</param>
		private void DrawTopNumeric(Graphics g, NumericSetting setting, int y, int lineSize, int width)
		{
			if(!setting.Enabled)
			{
				return;
			}

			// Labels start at Interval, so no 0 label is drawn at the corner; each label's value
			// equals its x position in pixels.
			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			for(int i = setting.Interval; i < width; i += setting.Interval)
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				// The label is centred on its tick, shifted by Offset, and placed just below the
				// longer tick. For example, the value 100 with text 20 px wide is drawn at x 90 +
				// Offset, and with marker Size 5 it is drawn at y 7.5.
				g.DrawString(i.ToString(), font, brush, (i - measure.Width / 2) + setting.Offset, y + lineSize * RatioOfLineAtNumber);
				// The labelled tick is 1 px wide and RatioOfLineAtNumber times the marker Size
				// long, starting at the top edge.
				g.FillRectangle(brush, i, y, 1, lineSize * RatioOfLineAtNumber);
			}
			brush.Dispose();
			font.Dispose();
		}

		/// <summary>
		/// 下にオフセットをつけず、目盛りの値を描画する。
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="y">目盛り値の開始y座標</param>
		/// <param name="width">コントロールの横幅</param>
		private void DrawBottomNumeric(Graphics g, NumericSetting setting, int y, int lineSize, int width)
		{
			if(!setting.Enabled)
			{
				return;
			}

			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			for(int i = setting.Interval; i < width; i += setting.Interval)
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				// Here y is the control height, so the tick rises from the bottom edge. The
				// label's measured height is also subtracted so that its lower edge meets the top
				// of the tick.
				g.DrawString(i.ToString(), font, brush, (i - measure.Width / 2) + setting.Offset, y - lineSize * RatioOfLineAtNumber - measure.Height);
				g.FillRectangle(brush, i, y - lineSize * RatioOfLineAtNumber, 1, lineSize * RatioOfLineAtNumber);
			}
			brush.Dispose();
			font.Dispose();
		}
		/// <summary>
		/// 左にオフセットをつけず、目盛りの値を描画する。
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="x">目盛り値の開始x座標</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="height">コントロールの縦幅</param>
		private void DrawLeftNumeric(Graphics g, NumericSetting setting, int x, int lineSize, int height)
		{
			if(!setting.Enabled)
			{
				return;
			}

			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			for(int i = setting.Interval; i < height; i += setting.Interval)
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				// The label sits right of the longer tick and is centred vertically on it, with
				// Offset shifting it along y.
				g.DrawString(i.ToString(), font, brush, x + lineSize * RatioOfLineAtNumber, (i - measure.Height / 2) + setting.Offset);
				g.FillRectangle(brush, x, i, lineSize * RatioOfLineAtNumber, 1);
			}
			brush.Dispose();
			font.Dispose();
		}

		/// <summary>
		/// 右にオフセットをつけず、目盛りの値を描画する。
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="x">目盛り値の開始x座標</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="height">コントロールの縦幅</param>
		private void DrawRightNumeric(Graphics g, NumericSetting setting, int x, int lineSize, int height)
		{
			if(!setting.Enabled)
			{
				return;
			}

			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			for(int i = setting.Interval; i < height; i += setting.Interval)
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				// Here x is the control width, so the label's measured width is subtracted to make
				// its right edge meet the tick's inner end.
				g.DrawString(i.ToString(), font, brush, x - lineSize * RatioOfLineAtNumber - measure.Width, (i - measure.Height / 2) + setting.Offset);
				g.FillRectangle(brush, x - lineSize * RatioOfLineAtNumber, i, lineSize * RatioOfLineAtNumber, 1);
			}
			brush.Dispose();
			font.Dispose();
		}

		/// <summary>
		///	左上から右下方向に開始する目盛り値を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="beginX">目盛り値の開始線のx座標</param>
		/// <param name="beginY">目盛り値の開始線のy座標</param>
		/// <param name="endX">目盛り値の終了線のx座標</param>
		/// <param name="endY">目盛り値の終了線のy座標</param>
		private void DrawLeftTopToRightBottomNumeric(Graphics g, NumericSetting setting, int lineSize, int beginX, int beginY, int endX, int endY)
		{
			if(!setting.Enabled)
			{
				return;
			}

			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Pen pen = new Pen(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			// Uses the same diagonal stepping as the marker helpers, so label i sits i pixels from
			// the top-left corner measured along the diagonal. Unlike the edge labels, the count
			// starts at 0, so the corner itself gets a label.
			double distance = Math.Sqrt(Math.Pow(endX - beginX, 2) + Math.Pow(endY - beginY, 2));
			double divCount = distance / setting.Interval;
			double unitWidth = (endX - beginX) / divCount;
			double unitHeight = (endY - beginY) / divCount;
			double unitWidthOffset = (endY - beginY) / distance * lineSize;
			double unitHeightOffset = (endX - beginX) / distance * lineSize;
			double gx = beginX;
			double gy = beginY;
			int i = 0;
			do
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				// The label is right-aligned to the tick's outer end by subtracting its width; a
				// positive Offset then moves it further left and down by the same amount.
				g.DrawString(i.ToString(), font, brush, (float)(gx - unitWidthOffset * RatioOfLineAtNumber - measure.Width - setting.Offset), (float)(gy + unitHeightOffset * RatioOfLineAtNumber + setting.Offset));
				g.DrawLine(pen, (float)gx, (float)gy, (float)(gx - unitWidthOffset * RatioOfLineAtNumber), (float)(gy + unitHeightOffset * RatioOfLineAtNumber));
				gx += unitWidth;
				gy += unitHeight;
				i += setting.Interval;
			} while(endX >= gx && endY >= gy);
			brush.Dispose();
			pen.Dispose();
			font.Dispose();
		}

		/// <summary>
		/// 右上から左下方向に開始する目盛り値を描画する
		/// </summary>
		/// <param name="g">描画に使用するGraphicsオブジェクト</param>
		/// <param name="setting">目盛り値の設定情報</param>
		/// <param name="lineSize">目盛りが書かれる線幅</param>
		/// <param name="beginX">目盛り値の開始線のx座標</param>
		/// <param name="beginY">目盛り値の開始線のy座標</param>
		/// <param name="endX">目盛り値の終了線のx座標</param>
		/// <param name="endY">目盛り値の終了線のy座標</param>
		private void DrawRightTopToLeftBottomNumeric(Graphics g, NumericSetting setting, int lineSize, int beginX, int beginY, int endX, int endY)
		{
			if(!setting.Enabled)
			{
				return;
			}

			SolidBrush brush = new SolidBrush(setting.Color.ToColor());
			Pen pen = new Pen(setting.Color.ToColor());
			Font font = setting.Font.ToFont();
			// Mirrors the top-left helper: x steps from beginX down toward endX, the tick points
			// down and to the right, and the label starts at the tick's outer end, moved left and
			// down by Offset.
			double distance = Math.Sqrt(Math.Pow(endX - beginX, 2) + Math.Pow(endY - beginY, 2));
			double divCount = distance / setting.Interval;
			double unitWidth = (endX - beginX) / divCount;
			double unitHeight = (endY - beginY) / divCount;
			double unitWidthOffset = (endY - beginY) / distance * lineSize;
			double unitHeightOffset = (beginX + endX) / distance * lineSize;
			double gx = beginX;
			double gy = beginY;
			int i = 0;
			do
			{
				SizeF measure = g.MeasureString(i.ToString(), font);
				g.DrawString(i.ToString(), font, brush, (float)(gx + unitWidthOffset * RatioOfLineAtNumber - setting.Offset), (float)(gy + unitHeightOffset * RatioOfLineAtNumber + setting.Offset));
				g.DrawLine(pen, (float)gx, (float)gy, (float)(gx + unitWidthOffset * RatioOfLineAtNumber), (float)(gy + unitHeightOffset * RatioOfLineAtNumber));
				gx += unitWidth;
				gy += unitHeight;
				i += setting.Interval;
			} while(gx >= endX && endY >= gy);
			brush.Dispose();
			pen.Dispose();
			font.Dispose();
		}
	}
}
