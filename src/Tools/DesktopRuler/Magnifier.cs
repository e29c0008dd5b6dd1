/*
 * Tool window that, on every 50 ms timer tick, captures a small screen region centred on the mouse
 * pointer. It enlarges the region by an integer ratio with nearest-neighbour scaling, draws a
 * centre marker, and shows the pointer position and pixel colour in the status bar. The ratio and
 * window bounds are loaded from MagnifierSetting in Load, changed through the status bar's context
 * menu, and saved in Closing. The color field carries the last sampled pixel from the drawing code
 * to the Ctrl+C handler. The arrow keys move the system cursor, which the next tick follows.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// デスクトップを拡大表示する拡大鏡です。
	/// </summary>
	public class Magnifier : System.Windows.Forms.Form
	{
		/// <summary>
		/// Painted each tick through CreateGraphics rather than by assigning a picture, so the
		/// timer keeps its contents current.
		/// </summary>
		private System.Windows.Forms.PictureBox Image;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel locationStatus;
		private System.Windows.Forms.StatusBarPanel colorStatus;
		private System.Windows.Forms.StatusBarPanel dummyStatus;
		private System.Windows.Forms.StatusBarPanel ratioStatus;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem ratio200Menu;
		private System.Windows.Forms.MenuItem ratio400Menu;
		private System.Windows.Forms.MenuItem ratio600Menu;
		private System.Windows.Forms.MenuItem ratio800Menu;
		private System.Windows.Forms.MenuItem ratio1000Menu;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Integer magnification; each captured screen pixel becomes a ratio × ratio block. The
		/// menu offers 2 to 10, and the default setting is 8.
		/// </summary>
		private int ratio;
		/// <summary>
		/// Colour under the pointer from the latest tick, read by Magnifier_KeyDownCopy.
		/// </summary>
		private Color color;

		/// <summary>
		/// 拡大鏡を初期化します。
		/// </summary>
		public Magnifier()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the timer, so disposing it also stops the ticks.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( Magnifier ) );
			this.Image = new System.Windows.Forms.PictureBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.ratio200Menu = new System.Windows.Forms.MenuItem();
			this.ratio400Menu = new System.Windows.Forms.MenuItem();
			this.ratio600Menu = new System.Windows.Forms.MenuItem();
			this.ratio800Menu = new System.Windows.Forms.MenuItem();
			this.ratio1000Menu = new System.Windows.Forms.MenuItem();
			this.ratioStatus = new System.Windows.Forms.StatusBarPanel();
			this.locationStatus = new System.Windows.Forms.StatusBarPanel();
			this.colorStatus = new System.Windows.Forms.StatusBarPanel();
			this.dummyStatus = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.ratioStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.locationStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dummyStatus)).BeginInit();
			this.SuspendLayout();
			// 
			// Image
			// 
			this.Image.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Image.Location = new System.Drawing.Point(0, 0);
			this.Image.Name = "Image";
			this.Image.Size = new System.Drawing.Size(324, 272);
			this.Image.TabIndex = 0;
			this.Image.TabStop = false;
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 50;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// statusBar
			// 
			this.statusBar.ContextMenu = this.contextMenu;
			this.statusBar.Location = new System.Drawing.Point(0, 272);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.ratioStatus,
																						 this.locationStatus,
																						 this.colorStatus,
																						 this.dummyStatus});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(324, 22);
			this.statusBar.TabIndex = 1;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.ratio200Menu,
																						this.ratio400Menu,
																						this.ratio600Menu,
																						this.ratio800Menu,
																						this.ratio1000Menu});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// ratio200Menu
			// 
			this.ratio200Menu.Index = 0;
			this.ratio200Menu.Text = "&200%";
			this.ratio200Menu.Click += new System.EventHandler(this.ratioMenu_Click);
			// 
			// ratio400Menu
			// 
			this.ratio400Menu.Index = 1;
			this.ratio400Menu.Text = "&400%";
			this.ratio400Menu.Click += new System.EventHandler(this.ratioMenu_Click);
			// 
			// ratio600Menu
			// 
			this.ratio600Menu.Index = 2;
			this.ratio600Menu.Text = "&600%";
			this.ratio600Menu.Click += new System.EventHandler(this.ratioMenu_Click);
			// 
			// ratio800Menu
			// 
			this.ratio800Menu.Index = 3;
			this.ratio800Menu.Text = "&800%";
			this.ratio800Menu.Click += new System.EventHandler(this.ratioMenu_Click);
			// 
			// ratio1000Menu
			// 
			this.ratio1000Menu.Index = 4;
			this.ratio1000Menu.Text = "&1000%";
			this.ratio1000Menu.Click += new System.EventHandler(this.ratioMenu_Click);
			// 
			// ratioStatus
			// 
			this.ratioStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.ratioStatus.Text = "800%";
			this.ratioStatus.Width = 39;
			// 
			// locationStatus
			// 
			this.locationStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.locationStatus.Text = "X:9999 Y:9999";
			this.locationStatus.Width = 88;
			// 
			// colorStatus
			// 
			this.colorStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.colorStatus.Text = "R:999 G:999 B:999 (#FFFFFF)";
			this.colorStatus.Width = 167;
			// 
			// dummyStatus
			// 
			this.dummyStatus.Width = 4096;
			// 
			// Magnifier
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(324, 294);
			this.Controls.Add(this.Image);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Magnifier";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "拡大鏡";
			this.TopMost = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Magnifier_KeyDownCopy);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Magnifier_KeyDownMove);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Magnifier_Closing);
			this.Load += new System.EventHandler(this.Magnifier_Load);
			((System.ComponentModel.ISupportInitialize)(this.ratioStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.locationStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dummyStatus)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void timer_Tick(object sender, EventArgs e)
		{
			DrawMagnifier(Control.MousePosition.X, Control.MousePosition.Y);
		}

		private void DrawMagnifier(int x, int y)
		{
			// Example with a 324×272 box and ratio 8: 40.5 rounds up to 41 and 34 stays 34.
			int targetWidth = (int)Math.Ceiling((double)Image.Width / ratio);
			int targetHeight = (int)Math.Ceiling((double)Image.Height / ratio);
			// Rounds up to an even count with a minimum of 2, so 41 becomes 42. Half the width is
			// then exact, and the capture starts exactly that far left and above the pointer.
			targetWidth = Math.Max(2, (int)Math.Ceiling(targetWidth / 2d) * 2);
			targetHeight = Math.Max(2, (int)Math.Ceiling(targetHeight / 2d) * 2);
			int px = x - targetWidth / 2;
			int py = y - targetHeight / 2;
			// 42×8 by 34×8 gives 336×272, which can be larger than the box; the offsets below
			// centre the enlarged image.
			using (Bitmap bitmap = new Bitmap(targetWidth * ratio, targetHeight * ratio)) {
				using (Bitmap capturedBitmap = CaptureUtility.CaptureScreen(px, py, targetWidth, targetHeight))
				using (Graphics g = Graphics.FromImage(bitmap)) {
					int drawOffsetX;
					int drawOffsetY;

					int halfCenterCrossLineFromCenter = ratio / 2;

					g.Clear(Image.BackColor);
					// (324 − 336) / 2 = −6, so 6 pixels are cropped on each side; the vertical
					// offset is 0 in the example.
					drawOffsetX = (Image.Width - capturedBitmap.Width * ratio) / 2;
					drawOffsetY = (Image.Height - capturedBitmap.Height * ratio) / 2;
					// Nearest-neighbour keeps each screen pixel as a hard-edged block instead of a
					// blur.
					g.InterpolationMode = InterpolationMode.NearestNeighbor;
					g.DrawImage(capturedBitmap, drawOffsetX, drawOffsetY, capturedBitmap.Width * ratio, capturedBitmap.Height * ratio);
					Point center = new Point(Image.Width / 2, Image.Height / 2);
					// Square of side ratio + 1 around the box centre. With ratio 8 and centre
					// (162,136), the corners are (157,131) and (166,140). Its top and left edges
					// are white and the bottom and right black, so it stays visible on light and
					// dark pixels.
					Point top = new Point(center.X - halfCenterCrossLineFromCenter - 1, center.Y - halfCenterCrossLineFromCenter - 1);
					Point right = new Point(center.X + halfCenterCrossLineFromCenter, center.Y - halfCenterCrossLineFromCenter - 1);
					Point left = new Point(center.X - halfCenterCrossLineFromCenter - 1, center.Y + halfCenterCrossLineFromCenter);
					Point bottom = new Point(center.X + halfCenterCrossLineFromCenter, center.Y + halfCenterCrossLineFromCenter);
					g.DrawLine(Pens.White, top, right);
					g.DrawLine(Pens.White, top, left);
					g.DrawLine(Pens.Black, bottom, right);
					g.DrawLine(Pens.Black, bottom, left);

					// ステータスバーに情報を表示します。
					ratioStatus.Text = (ratio * 100).ToString() + "%";
					locationStatus.Text = "X:" + x.ToString() + " Y:" + y.ToString();
					// Capture index 21 maps to screen px + 21 = x, so this samples the pixel under
					// the pointer.
					Color c = capturedBitmap.GetPixel(targetWidth / 2, targetHeight / 2);
					color = c;
					// A colour from GetPixel is unnamed, so ToHtml gives the "#RRGGBB" form.
					colorStatus.Text = "R:" + c.R.ToString() + " G:" + c.G.ToString() + " B:" + c.B.ToString() + " (" + ColorTranslator.ToHtml(c) + ")";
				}
				// The frame is composed in memory and then copied in one call.
				using (Graphics g = Image.CreateGraphics()) {
					g.DrawImage(bitmap, 0, 0);
				}
			}
		}

		private void contextMenu_Popup(object sender, EventArgs e)
		{
			// Menu texts are compared without the "&" mnemonic, so ratio 8 gives "800%" and checks
			// the "&800%" item. A ratio outside the menu checks no item.
			string targetMenu = (ratio * 100).ToString() + "%";
			foreach (MenuItem menuItem in contextMenu.MenuItems) {
				menuItem.Checked = menuItem.Text.Replace("&", "").Equals(targetMenu);
			}
		}

		private void ratioMenu_Click(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			// "&400%" becomes "400", then 400 / 100 = 4; the new ratio applies from the next tick.
			int percentageRatio = int.Parse(menuItem.Text.Replace("&", "").Replace("%", ""));
			ratio = percentageRatio / 100;
		}

		private void Magnifier_Load(object sender, EventArgs e)
		{
			// LoadXml falls back to defaults on any read failure, so a missing file still yields a
			// usable location, size and ratio.
			MagnifierSetting setting = MagnifierSetting.LoadXml(Environment.AppPath() + "magnifier.setting");
			Location = setting.Location;
			Size = setting.Size;
			ratio = setting.Ratio;
		}

		private void Magnifier_Closing(object sender, CancelEventArgs e)
		{
			MagnifierSetting setting = new MagnifierSetting();
			setting.Location = Location;
			setting.Size = Size;
			setting.Ratio = ratio;
			// Writes next to the executable, where Magnifier_Load reads it on the next start.
			MagnifierSetting.SaveXml(setting, Environment.AppPath() + "magnifier.setting");
		}

		private void Magnifier_KeyDownCopy(object sender, KeyEventArgs e)
		{
			// Ctrl + C が押される。
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C) {
				// Copies the colour from the last tick without resampling; true keeps the text on
				// the clipboard after the program exits.
				Clipboard.SetDataObject(ColorTranslator.ToHtml(color), true);
			}
		}

		private void Magnifier_KeyDownMove(object sender, KeyEventArgs e)
		{
			// Moves the real cursor by one pixel; the next tick reads Control.MousePosition and
			// follows it.
			if (e.KeyCode == Keys.Up) {
				// 上矢印キーが押された。
				Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y - 1);
			}
			else if (e.KeyCode == Keys.Down) {
				// 下矢印キーが押された。
				Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y + 1);
			}
			else if (e.KeyCode == Keys.Left) {
				// 左矢印キーが押された。
				Cursor.Position = new Point(Cursor.Position.X - 1, Cursor.Position.Y);
			}
			else if (e.KeyCode == Keys.Right) {
				// 右矢印キーが押された。
				Cursor.Position = new Point(Cursor.Position.X + 1, Cursor.Position.Y);
			}
		}
	}
}
