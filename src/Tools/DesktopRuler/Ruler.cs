/*
 * Shows a borderless ruler window whose location, size, opacity and topmost state live in a
 * Setting that is read from and written to .ruler XML files. Load opens the file named on the
 * command line, or else the shared current.ruler. Closing always saves back to current.ruler.
 * While the fix menu item is unchecked, the window can be dragged, nudged with arrow keys, faded
 * with the wheel and resized from its edges. The Resize and Move handlers copy size and location
 * into Setting, so every save captures them. The option dialog edits a clone of Setting, and
 * UpdateFromSetting applies it only on OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


namespace Zalbemex.Tools.DesktopRuler
{
	public partial class Ruler : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.MenuItem contextOpenMenu;
		private System.Windows.Forms.MenuItem contextOpenFileMenu;
		private System.Windows.Forms.MenuItem contextSaveMenu;
		private System.Windows.Forms.MenuItem contextSaveAsMenu;
		private System.Windows.Forms.MenuItem contextMenuBar1;
		private System.Windows.Forms.MenuItem contextOptionMenu;
		private System.Windows.Forms.MenuItem contextMenuBar2;
		private System.Windows.Forms.MenuItem contextExitMenu;
		private System.Windows.Forms.ContextMenu notifyMenu;
		private System.Windows.Forms.MenuItem notifyOptionMenu;
		private System.Windows.Forms.MenuItem notifyMenuBar1;
		private System.Windows.Forms.MenuItem notifyExitMenu;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.MenuItem contextMenuBar3;
		private System.Windows.Forms.MenuItem contextFixMenu;


		/// <summary>
		/// The live state of the ruler, replaced as a whole by UpdateFromSetting and kept in step
		/// by the Resize and Move handlers.
		/// </summary>
		private Setting setting = new Setting();
		/// <summary>
		/// Holds the negated cursor offset from the press, so adding the current offset gives the
		/// drag distance.
		/// </summary>
		private Point dragPoint;
		private Option option = null;
		private Magnifier magnifier = null;
		private System.Windows.Forms.MenuItem contextMenuBar5;
		private System.Windows.Forms.MenuItem contextMagnifierMenu;
		private System.Windows.Forms.MenuItem contextMenuBar4;
		private readonly string RulerPath="rulers";
		/// <summary>
		/// An empty value means no user file is chosen, which disables the overwrite Save item.
		/// </summary>
		private string currentRulerPath=string.Empty;


		public Ruler()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

		}

		protected override void Dispose(bool disposing) {
			if(disposing&&components!=null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		//
		// プロパティ
		//
		private Setting Setting {
			get{ return setting; }
			set{ setting = value; }
		}
		/// <summary>
		/// The check mark on the menu item is the only place the fixed state is stored.
		/// </summary>
		private bool IsFixed {
			get{ return contextFixMenu.Checked; }
		}
		private string CurrentRulerPath {
			get{ return this.currentRulerPath; }
			set{ this.currentRulerPath=value; }
		}


		//
		// ユーティリティ
		//
		private string[] GetRulerFileNames() {
			DirectoryInfo dirInfo = new DirectoryInfo(DesktopRuler.Environment.AppPath()+this.RulerPath);
			FileInfo[] fileInfos = dirInfo.GetFiles("*.ruler");
			string[] names=new string[fileInfos.Length];
			for(int i=0;i<fileInfos.Length;i++) {
				names[i]=fileInfos[i].Name;
			}
			return names;
		}
		/// <summary>
		/// The path is stored before loading, so a later overwrite Save writes back to this file.
		/// </summary>
		private void OpenRuler(string fullpath) {
			CurrentRulerPath=fullpath;
			Setting loadedSetting=Zalbemex.Tools.DesktopRuler.Setting.LoadXml(CurrentRulerPath);
			UpdateFromSetting(loadedSetting);
		}
		private void SaveRuler(string fullpath) {
			CurrentRulerPath=fullpath;
			Zalbemex.Tools.DesktopRuler.Setting.SaveXml(this.Setting,CurrentRulerPath);
		}

		
		//
		// イベント
		//
		private void contextMenu_Popup(object sender,System.EventArgs e) {
			contextSaveMenu.Enabled=0<CurrentRulerPath.Length;
		}
		private void openMenu_Popup(object sender, System.EventArgs e) {
			// The last two submenu items are the separator and the "open file" entry set up in
			// InitializeComponent. Removing index 0 until two remain clears the previous listing,
			// and the new names are inserted ahead of those two. For example, three earlier names
			// make five items, and three removals leave two.
			while(2<contextOpenMenu.MenuItems.Count) {
				contextOpenMenu.MenuItems.RemoveAt(0);
			}
			int i=0;
			foreach(string fileName in GetRulerFileNames()) {
				MenuItem m=new MenuItem(fileName); 
				m.Click+=new System.EventHandler(this.openListedFileMenu_Click);
				contextOpenMenu.MenuItems.Add(i++,m);
			}
		}
		private void openListedFileMenu_Click(object sender, System.EventArgs e) {
			MenuItem m=(MenuItem)sender;
			string fullPath="";
			// AppPath is joined directly to "rulers", with the separator added only before the
			// file name.
			fullPath+=DesktopRuler.Environment.AppPath();
			fullPath+=this.RulerPath;
			fullPath+=Path.DirectorySeparatorChar;
			fullPath+=m.Text;
			OpenRuler(fullPath);
		}
		private void openFileMenu_Click(object sender,System.EventArgs e) {
			using(OpenFileDialog dialog=new OpenFileDialog()) {
				dialog.FileName=CurrentRulerPath;
				dialog.Filter="Ruler ファイル (*.ruler)|*.ruler|すべてのファイル (*.*)|*.*";
				if(dialog.ShowDialog(this)==DialogResult.OK) {
					OpenRuler(dialog.FileName);
				}
			}
		}
		private void saveMenu_Click(object sender,System.EventArgs e) {
			SaveRuler(CurrentRulerPath);
		}
		private void saveAsMenu_Click(object sender,System.EventArgs e) {
			using(SaveFileDialog dialog=new SaveFileDialog()) {
				dialog.FileName=CurrentRulerPath;
				dialog.Filter="Ruler ファイル (*.ruler)|*.ruler|すべてのファイル (*.*)|*.*";
				if(dialog.ShowDialog(this)==DialogResult.OK) {
					SaveRuler(dialog.FileName);
				}
			}
		}
		private void exitMenu_Click(object sender,System.EventArgs e) {
			this.Close();
		}
		private void optionMenu_Click(object sender,System.EventArgs e) {
			OpenOption();
		}
		private void fixMenu_Click(object sender,System.EventArgs e) {
			FixRuler(!contextFixMenu.Checked);
		}
		private void magnifierMenu_Click(object sender, System.EventArgs e) {
			OpenMagnifier();
		}
		protected override void WndProc(ref Message m) {
			// The base call runs first so that Windows' own hit-test result is known. Only
			// HTCLIENT answers are rewritten, into edge or corner codes, which lets the borderless
			// form be resized. Corners use an 8-pixel band and are tested before the 4-pixel
			// edges. For example, with Width 208 and the cursor at (205, 3), the result is
			// HTTOPRIGHT.
			base.WndProc (ref m);
			if(IsFixed) {
				return;
			}

			const int WM_NCHITTEST=0x84;
			const int HTCLIENT=1;
			const int HTLEFT=10;
			const int HTRIGHT=11;
			const int HTTOP=12;
			const int HTTOPLEFT=13;
			const int HTTOPRIGHT=14;
			const int HTBOTTOM=15;
			const int HTBOTTOMLEFT=16;
			const int HTBOTTOMRIGHT=17;

			if(m.Msg==WM_NCHITTEST) {
				if(m.Result.ToInt32()==HTCLIENT) {
					// The hit test carries screen coordinates, so the cursor is converted to
					// client space before it is compared with Width and Height.
					Point p=PointToClient(Cursor.Position);
					int border=4;
					bool top=p.Y<border;
					bool bottom=this.Height-border<p.Y;
					bool left=p.X<border;
					bool right=this.Width-border<p.X;
					bool topleft=p.Y<border*2&&p.X<border*2;
					bool topright=p.Y<border*2&&this.Width-border*2<p.X;
					bool bottomleft=this.Height-border*2<p.Y&&p.X<border*2;
					bool bottomright=this.Height-border*2<p.Y&&this.Width-border*2<p.X;
					if(topleft) {
						m.Result=(IntPtr)HTTOPLEFT;
						return;
					}
					if(topright) {
						m.Result=(IntPtr)HTTOPRIGHT;
						return;
					}
					if(bottomleft) {
						m.Result=(IntPtr)HTBOTTOMLEFT;
						return;
					}
					if(bottomright) {
						m.Result=(IntPtr)HTBOTTOMRIGHT;
						return;
					}
					if(top) {
						m.Result=(IntPtr)HTTOP;
						return;
					}
					if(bottom) {
						m.Result=(IntPtr)HTBOTTOM;
						return;
					}
					if(left) {
						m.Result=(IntPtr)HTLEFT;
						return;
					}
					if(right) {
						m.Result=(IntPtr)HTRIGHT;
						return;
					}
				}
			}
		}
		private void Ruler_Load(object sender, System.EventArgs e) {
			// Double buffering is enabled here, before the ruler is first opened and painted.
			EnableDoubleBuffer();
			string defaultRulerName=CommandLineArgsAccessor.DefaultRulerName;
			if(0<defaultRulerName.Length) {
				OpenRuler(defaultRulerName);
			}
			else {
				OpenRuler(DesktopRuler.Environment.AppPath()+"current.ruler");
				// current.ruler is only the autosave slot, so the path is cleared afterwards to
				// keep the overwrite Save disabled.
				CurrentRulerPath="";
			}
			if(CommandLineArgsAccessor.IsMagnifierRequest) {
				OpenMagnifier();
			}

			// The name must match the embedded manifest resource name, including its namespace
			// prefix.
			this.notifyIcon.Icon=GetIconResource("Zalbemex.Tools.DesktopRuler.DesktopRulerNotify.ico");
			this.notifyIcon.Visible=true;
		}
		private void Ruler_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			SaveRuler(DesktopRuler.Environment.AppPath()
				+"current.ruler");
			this.notifyIcon.Visible=false;
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint (e);
			DrawRuler(e.Graphics);
		}
		private void Ruler_Resize(object sender, System.EventArgs e) {
			// Keeps Setting in step so that saves and the option dialog see the current size, and
			// likewise the location in Ruler_Move.
			this.Setting.Size=this.Size;
			this.toolTip.SetToolTip(this, this.Location.ToString()+"\r\n"+this.Size.ToString());
			SetNotifyText();
		}
		private void Ruler_Move(object sender, System.EventArgs e) {
			this.Setting.Location=this.Location;
			this.toolTip.SetToolTip(this, this.Location.ToString()+"\r\n"+this.Size.ToString());
			SetNotifyText();
		}
		private void Ruler_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			this.dragPoint=new Point(-e.X,-e.Y);
		}
		private void Ruler_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(IsFixed) {
				// In fixed mode, moving the mouse shows cursor coordinates instead of dragging the
				// window.
				toolTip.SetToolTip(this,e.X.ToString()+", "+e.Y.ToString());
				return;
			}
			if(e.Button==System.Windows.Forms.MouseButtons.Left) {
				// The new position is the old position plus the current offset minus the offset at
				// the press. For example, pressing at (10, 5) and moving to (13, 5) shifts the
				// window 3 pixels right.
				this.Location=new Point(
					this.Left+this.dragPoint.X+e.X,
					this.Top+this.dragPoint.Y+e.Y);
			}
		}
		private void Ruler_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(IsFixed) {
				return;
			}
			// Each wheel notch steps opacity by 0.05, and the result is clamped to the range 0 to
			// 1. For example, 0.98 becomes 1.03 and is clamped to 1, shown as 100%.
			double add = 0<e.Delta ? 0.05d : -0.05d;
			this.Setting.Opacity += add;
			this.Setting.Opacity = 0<this.Setting.Opacity ? this.Setting.Opacity : 0;
			this.Setting.Opacity = this.Setting.Opacity<1 ? this.Setting.Opacity : 1;
			this.Opacity = this.Setting.Opacity;
			toolTip.SetToolTip(this,"不透明度 : "+((int)Math.Round(this.Opacity*100)).ToString()+"%");
		}
		private void Ruler_DoubleClick(object sender, System.EventArgs e) {
			OpenOption();
		}
		private void Ruler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(IsFixed) {
				return;
			}
			// KeyPreview is set, so the form receives arrow keys. Without Shift they move the
			// window one pixel; with Shift they resize it.
			if(e.Shift==false) {
				if(e.KeyCode == System.Windows.Forms.Keys.Up) {
					this.Top -= 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Down) {
					this.Top += 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Left) {
					this.Left -= 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Right) {
					this.Left += 1;
					return;
				}
			}
			else {
				if(e.KeyCode == System.Windows.Forms.Keys.Up) {
					this.Height -= 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Down) {
					this.Height += 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Left) {
					this.Width -= 1;
					return;
				}
				if(e.KeyCode == System.Windows.Forms.Keys.Right) {
					this.Width += 1;
					return;
				}
			}
		}
		private void notifyIcon_DoubleClick(object sender, System.EventArgs e) {
			Activate();
		}


		//
		// 処理
		//
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(Ruler));
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.contextOpenMenu = new System.Windows.Forms.MenuItem();
			this.contextMenuBar5 = new System.Windows.Forms.MenuItem();
			this.contextOpenFileMenu = new System.Windows.Forms.MenuItem();
			this.contextSaveMenu = new System.Windows.Forms.MenuItem();
			this.contextSaveAsMenu = new System.Windows.Forms.MenuItem();
			this.contextMenuBar1 = new System.Windows.Forms.MenuItem();
			this.contextOptionMenu = new System.Windows.Forms.MenuItem();
			this.contextMenuBar2 = new System.Windows.Forms.MenuItem();
			this.contextFixMenu = new System.Windows.Forms.MenuItem();
			this.contextMenuBar3 = new System.Windows.Forms.MenuItem();
			this.contextMagnifierMenu = new System.Windows.Forms.MenuItem();
			this.contextMenuBar4 = new System.Windows.Forms.MenuItem();
			this.contextExitMenu = new System.Windows.Forms.MenuItem();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyMenu = new System.Windows.Forms.ContextMenu();
			this.notifyOptionMenu = new System.Windows.Forms.MenuItem();
			this.notifyMenuBar1 = new System.Windows.Forms.MenuItem();
			this.notifyExitMenu = new System.Windows.Forms.MenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.contextOpenMenu,
																						 this.contextSaveMenu,
																						 this.contextSaveAsMenu,
																						 this.contextMenuBar1,
																						 this.contextOptionMenu,
																						 this.contextMenuBar2,
																						 this.contextFixMenu,
																						 this.contextMenuBar3,
																						 this.contextMagnifierMenu,
																						 this.contextMenuBar4,
																						 this.contextExitMenu});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// contextOpenMenu
			// 
			this.contextOpenMenu.Index = 0;
			this.contextOpenMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.contextMenuBar5,
																							this.contextOpenFileMenu});
			this.contextOpenMenu.Text = "開く(&O)";
			this.contextOpenMenu.Popup += new System.EventHandler(this.openMenu_Popup);
			// 
			// contextMenuBar5
			// 
			this.contextMenuBar5.Index = 0;
			this.contextMenuBar5.Text = "-";
			// 
			// contextOpenFileMenu
			// 
			this.contextOpenFileMenu.Index = 1;
			this.contextOpenFileMenu.Text = "ファイルを開く(&O)...";
			this.contextOpenFileMenu.Click += new System.EventHandler(this.openFileMenu_Click);
			// 
			// contextSaveMenu
			// 
			this.contextSaveMenu.Index = 1;
			this.contextSaveMenu.Text = "上書き保存(&S)";
			this.contextSaveMenu.Click += new System.EventHandler(this.saveMenu_Click);
			// 
			// contextSaveAsMenu
			// 
			this.contextSaveAsMenu.Index = 2;
			this.contextSaveAsMenu.Text = "名前をつけて保存(&A)...";
			this.contextSaveAsMenu.Click += new System.EventHandler(this.saveAsMenu_Click);
			// 
			// contextMenuBar1
			// 
			this.contextMenuBar1.Index = 3;
			this.contextMenuBar1.Text = "-";
			// 
			// contextOptionMenu
			// 
			this.contextOptionMenu.DefaultItem = true;
			this.contextOptionMenu.Index = 4;
			this.contextOptionMenu.Text = "オプション(&T)...";
			this.contextOptionMenu.Click += new System.EventHandler(this.optionMenu_Click);
			// 
			// contextMenuBar2
			// 
			this.contextMenuBar2.Index = 5;
			this.contextMenuBar2.Text = "-";
			// 
			// contextFixMenu
			// 
			this.contextFixMenu.Index = 6;
			this.contextFixMenu.Text = "位置を固定する(&F)";
			this.contextFixMenu.Click += new System.EventHandler(this.fixMenu_Click);
			// 
			// contextMenuBar3
			// 
			this.contextMenuBar3.Index = 7;
			this.contextMenuBar3.Text = "-";
			// 
			// contextMagnifierMenu
			// 
			this.contextMagnifierMenu.Index = 8;
			this.contextMagnifierMenu.Text = "拡大鏡(&M)";
			this.contextMagnifierMenu.Click += new System.EventHandler(this.magnifierMenu_Click);
			// 
			// contextMenuBar4
			// 
			this.contextMenuBar4.Index = 9;
			this.contextMenuBar4.Text = "-";
			// 
			// contextExitMenu
			// 
			this.contextExitMenu.Index = 10;
			this.contextExitMenu.Text = "終了(&X)";
			this.contextExitMenu.Click += new System.EventHandler(this.exitMenu_Click);
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenu = this.notifyMenu;
			this.notifyIcon.Text = "DesktopRuler";
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// notifyMenu
			// 
			this.notifyMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.notifyOptionMenu,
																					   this.notifyMenuBar1,
																					   this.notifyExitMenu});
			// 
			// notifyOptionMenu
			// 
			this.notifyOptionMenu.Index = 0;
			this.notifyOptionMenu.Text = "オプション(&T)...";
			this.notifyOptionMenu.Click += new System.EventHandler(this.optionMenu_Click);
			// 
			// notifyMenuBar1
			// 
			this.notifyMenuBar1.Index = 1;
			this.notifyMenuBar1.Text = "-";
			// 
			// notifyExitMenu
			// 
			this.notifyExitMenu.Index = 2;
			this.notifyExitMenu.Text = "終了(&X)";
			this.notifyExitMenu.Click += new System.EventHandler(this.exitMenu_Click);
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 0;
			this.toolTip.AutoPopDelay = 50000;
			this.toolTip.InitialDelay = 0;
			this.toolTip.ReshowDelay = 0;
			// 
			// Ruler
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(208, 196);
			this.ContextMenu = this.contextMenu;
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Ruler";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "MM Desktop Ruler";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ruler_KeyDown);
			this.Resize += new System.EventHandler(this.Ruler_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Ruler_Closing);
			this.Load += new System.EventHandler(this.Ruler_Load);
			this.DoubleClick += new System.EventHandler(this.Ruler_DoubleClick);
			this.Move += new System.EventHandler(this.Ruler_Move);
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseWheel);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseMove);

		}


		
		private void OpenOption() {
			// option is non-null only while the dialog is open, so a second request brings that
			// dialog forward instead of opening another. The dialog gets a clone, so Cancel leaves
			// the live Setting untouched. TopMost is copied so the dialog is not hidden behind a
			// topmost ruler.
			if(option==null) {
				option=new Option();
				option.Setting=(Setting)this.Setting.Clone();
				option.TopMost=this.TopMost;
				if(option.ShowDialog(this)==DialogResult.OK) {
					UpdateFromSetting(option.Setting);
				}
				option.Dispose();
				option=null;
			}
			else {
				option.Activate();
			}
		}

		private void OpenMagnifier() {
			// The magnifier is modeless. magnifier_Closed disposes it and clears the field, so the
			// next request creates a fresh one.
			if( magnifier == null ) {
				magnifier = new Magnifier();

				magnifier.Closed += new System.EventHandler(this.magnifier_Closed);
				magnifier.Show();
			}
			else {
				magnifier.Show();
				magnifier.Activate();
			}
		}
		private void magnifier_Closed(object sender, System.EventArgs e) {
			magnifier.Dispose();
			magnifier = null;
		}

		/// <summary>
		/// Draws without a Graphics, after a setting change. The overload that takes a Graphics
		/// serves OnPaint.
		/// </summary>
		private void DrawRuler() {
			RulerDrawer drawer = new RulerDrawer(this,this.setting);
			drawer.Draw();
		}
		private void DrawRuler(Graphics g) {
			RulerDrawer drawer = new RulerDrawer(this,this.setting);
			drawer.Draw(g);
		}
		private void EnableDoubleBuffer() {
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer,true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint,true);
		}
		private void UpdateFromSetting(Setting setting) {
			// Setting is replaced first. Assigning Location and Size raises Move and Resize, whose
			// handlers then write into the new object rather than the old one.
			this.Setting=setting;
			this.Opacity=setting.Opacity;
			this.TopMost=setting.TopMost;
			this.Location=setting.Location;
			this.Size=setting.Size;
			DrawRuler();
		}
		private void FixRuler(bool value) {
			contextFixMenu.Checked=value;
			// The tooltip is cleared because fixed mode puts cursor coordinates there and unfixed
			// mode puts the window bounds. The notify icon is also swapped to show the state.
			toolTip.SetToolTip(this, string.Empty);
			if(value) {
				this.notifyIcon.Icon=GetIconResource("Zalbemex.Tools.DesktopRuler.DesktopRulerNotifyFixed.ico");
			}
			else {
				this.notifyIcon.Icon=GetIconResource("Zalbemex.Tools.DesktopRuler.DesktopRulerNotify.ico");
			}
			SetNotifyText();
		}
		private void SetNotifyText() {
			// Builds the tray text: the name, a fixed-state line only when fixed, then location
			// and size.
			string text="";
			text+="DesktopRuler\n";
			text+=this.IsFixed ? "位置固定中\n" : "";
			text+=this.Location.ToString()+"\n";
			text+=this.Size.ToString();
			this.notifyIcon.Text=text;
		}
		private Icon GetIconResource(string name) {
			return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
		}
	}
}
