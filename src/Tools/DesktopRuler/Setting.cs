/*
 * Holds every ruler option as a tree. Setting owns six EdgeSetting objects (four edges and two
 * diagonals) plus the window-level values: ruler color, opacity, top-most flag, location and size.
 * Each EdgeSetting owns one BorderSetting, one MarkerSetting and one NumericSetting. All these
 * classes serialize through ISerializable using fixed key names, and LoadXml/SaveXml read and
 * write the whole tree as a SOAP file. Clone copies the tree downward through the classes shown
 * here, so an edited copy does not change the original, and LoadXml falls back to defaults when
 * reading fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// 定規の設定を保持するクラス。シリアライズ可能。
	/// </summary>
	[Serializable()]
	public class Setting : ISerializable, ICloneable
	{
		/// <summary>上部設定</summary>
		private EdgeSetting top;
		/// <summary>下部設定</summary>
		private EdgeSetting bottom;
		/// <summary>左部設定</summary>
		private EdgeSetting left;
		/// <summary>右部設定</summary>
		private EdgeSetting right;
		/// <summary>左上から右下にかけての設定</summary>
		private EdgeSetting leftTopToRightBottom;
		/// <summary>右上から左下にかけての設定</summary>
		private EdgeSetting rightTopToLeftBottom;
		/// <summary>定規色</summary>
		private RGBColor rulerColor;
		/// <summary>不透明度</summary>
		private double opacity;
		/// <summary>最前面かどうか</summary>
		private bool topMost;
		/// <summary>座標</summary>
		private Point location;
		/// <summary>サイズ</summary>
		private Size size;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Setting()
		{
			// Every part's constructor sets Enabled to false, so a fresh Setting draws only the
			// background color, in a 300x50 window at 100,100 with opacity 0.8.
			this.Top = new EdgeSetting();
			this.Bottom = new EdgeSetting();
			this.Left = new EdgeSetting();
			this.Right = new EdgeSetting();
			this.LeftTopToRightBottom = new EdgeSetting();
			this.RightTopToLeftBottom = new EdgeSetting();
			this.RulerColor = new RGBColor(236, 233, 216);
			this.Opacity = 0.8;
			this.TopMost = false;
			this.Location = new Point(100, 100);
			this.Size = new Size(300, 50);
		}

		/// <summary>
		/// 逆シリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public Setting(SerializationInfo info, StreamingContext context)
		{
			// Reads the same key names that GetObjectData writes. If a key is missing, GetValue
			// throws, and when this happens inside LoadXml the exception is caught and defaults
			// are returned instead.
			this.Top = (EdgeSetting)info.GetValue("Top", typeof(EdgeSetting));
			this.Bottom = (EdgeSetting)info.GetValue("Bottom", typeof(EdgeSetting));
			this.Left = (EdgeSetting)info.GetValue("Left", typeof(EdgeSetting));
			this.Right = (EdgeSetting)info.GetValue("Right", typeof(EdgeSetting));
			this.LeftTopToRightBottom = (EdgeSetting)info.GetValue("LeftTopToRightBottom", typeof(EdgeSetting));
			this.RightTopToLeftBottom = (EdgeSetting)info.GetValue("RightTopToLeftBottom", typeof(EdgeSetting));
			this.RulerColor = (RGBColor)info.GetValue("RulerColor", typeof(RGBColor));
			this.Opacity = info.GetDouble("Opacity");
			this.TopMost = info.GetBoolean("TopMost");
			this.Location = (Point)info.GetValue("Location", typeof(Point));
			this.Size = (Size)info.GetValue("Size", typeof(Size));
		}

		/// <summary>
		/// シリアライズ情報を取得する
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// These key strings form the file format; renaming one on either side stops existing
			// files from loading their values.
			info.AddValue("Top", this.Top, typeof(EdgeSetting));
			info.AddValue("Bottom", this.Bottom, typeof(EdgeSetting));
			info.AddValue("Left", this.Left, typeof(EdgeSetting));
			info.AddValue("Right", this.Right, typeof(EdgeSetting));
			info.AddValue("LeftTopToRightBottom", this.LeftTopToRightBottom, typeof(EdgeSetting));
			info.AddValue("RightTopToLeftBottom", this.RightTopToLeftBottom, typeof(EdgeSetting));
			info.AddValue("RulerColor", this.RulerColor, typeof(RGBColor));
			info.AddValue("Opacity", this.Opacity);
			info.AddValue("TopMost", this.TopMost);
			info.AddValue("Location", this.Location, typeof(Point));
			info.AddValue("Size", this.Size, typeof(Size));
		}

		/// <summary>
		/// クローンを作成する
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone()
		{
			// Starts from a default Setting and overwrites every member, so nothing from the
			// constructor's defaults survives. Point and Size are structs and copy by value, while
			// the nested objects are replaced by their own Clone results rather than shared.
			Setting result = new Setting();
			result.Top = (EdgeSetting)this.Top.Clone();
			result.Bottom = (EdgeSetting)this.Bottom.Clone();
			result.Left = (EdgeSetting)this.Left.Clone();
			result.Right = (EdgeSetting)this.Right.Clone();
			result.LeftTopToRightBottom = (EdgeSetting)this.LeftTopToRightBottom.Clone();
			result.RightTopToLeftBottom = (EdgeSetting)this.RightTopToLeftBottom.Clone();
			result.RulerColor = (RGBColor)this.RulerColor.Clone();
			result.Opacity = this.Opacity;
			result.TopMost = this.TopMost;
			result.Location = this.Location;
			result.Size = this.Size;
			return result;
		}

		/// <summary>
		/// ファイルに保存された値を読み込む
		/// </summary>
		/// <param name="fullpath">SOAPファイルのフルパス</param>
		public static Setting LoadXml(string fullpath)
		{
			// Any exception (missing file, malformed content or a type mismatch) is swallowed and
			// a default Setting is returned. The finally block closes the stream whether or not
			// deserialization succeeded.
			Setting result;
			Stream stream = null;
			try
			{
				stream = File.OpenRead(fullpath);
				SoapFormatter f = new SoapFormatter();
				result = (Setting)f.Deserialize(stream);
				f = null;
			}
			catch
			{
				result = new Setting();
			}
			finally
			{
				if(null != stream)
				{
					stream.Close();
					stream = null;
				}
			}
			return result;
		}

		/// <summary>
		/// ファイルに値を保存する
		/// </summary>
		/// <param name="setting">保存する値</param>
		/// <param name="fullpath">保存先のSOAPファイルのフルパス</param>
		public static void SaveXml(Setting setting, string fullpath)
		{
			// File.Create replaces any existing file at that path. Unlike LoadXml, errors here are
			// not caught and reach the caller.
			using(Stream stream = File.Create(fullpath))
			{
				SoapFormatter f = new SoapFormatter();
				f.Serialize(stream, setting);
				f = null;
			}
		}

		/// <summary>
		/// 上部設定
		/// </summary>
		public EdgeSetting Top
		{
			get
			{
				return this.top;
			}
			set
			{
				this.top = value;
			}
		}

		/// <summary>
		/// 下部設定
		/// </summary>
		public EdgeSetting Bottom
		{
			get
			{
				return this.bottom;
			}
			set
			{
				this.bottom = value;
			}
		}

		/// <summary>
		/// 左部設定
		/// </summary>
		public EdgeSetting Left
		{
			get
			{
				return this.left;
			}
			set
			{
				this.left = value;
			}
		}

		/// <summary>
		/// 右部設定
		/// </summary>
		public EdgeSetting Right
		{
			get
			{
				return this.right;
			}
			set
			{
				this.right = value;
			}
		}

		/// <summary>
		/// 左上から右下にかけての設定
		/// </summary>
		public EdgeSetting LeftTopToRightBottom
		{
			get
			{
				return this.leftTopToRightBottom;
			}
			set
			{
				this.leftTopToRightBottom = value;
			}
		}

		/// <summary>
		/// 右上から左下にかけての設定
		/// </summary>
		public EdgeSetting RightTopToLeftBottom
		{
			get
			{
				return this.rightTopToLeftBottom;
			}
			set
			{
				this.rightTopToLeftBottom = value;
			}
		}

		/// <summary>
		/// 定規色
		/// </summary>
		public RGBColor RulerColor
		{
			get
			{
				return this.rulerColor;
			}
			set
			{
				this.rulerColor = value;
			}
		}

		/// <summary>
		/// 不透明度
		/// </summary>
		public double Opacity
		{
			get
			{
				return this.opacity;
			}
			set
			{
				// No range is enforced here; the value is stored as given.
				this.opacity = value;
			}
		}

		/// <summary>
		/// 親ウインドウの最前面かどうか
		/// </summary>
		public bool TopMost
		{
			get
			{
				return this.topMost;
			}
			set
			{
				this.topMost = value;
			}
		}

		/// <summary>
		/// 座標
		/// </summary>
		public Point Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		/// <summary>
		/// サイズ
		/// </summary>
		public Size Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}
	}

	/// <summary>
	/// 1辺の設定を保持するクラス。シリアライズ可能。
	/// </summary>
	[Serializable()]
	public class EdgeSetting : ISerializable, ICloneable
	{
		/// <summary>境界線設定</summary>
		private BorderSetting border;
		/// <summary>目盛り設定</summary>
		private MarkerSetting marker;
		/// <summary>目盛り値設定</summary>
		private NumericSetting numeric;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EdgeSetting()
		{
			// Each EdgeSetting gets its own three part objects, so changing one edge's marker
			// never affects another edge's.
			this.Border = new BorderSetting();
			this.Marker = new MarkerSetting();
			this.Numeric = new NumericSetting();
		}

		/// <summary>
		/// 逆シリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public EdgeSetting(SerializationInfo info, StreamingContext context)
		{
			// Key names must match those written by GetObjectData below.
			this.Border = (BorderSetting)info.GetValue("Border", typeof(BorderSetting));
			this.Marker = (MarkerSetting)info.GetValue("Marker", typeof(MarkerSetting));
			this.Numeric = (NumericSetting)info.GetValue("Numeric", typeof(NumericSetting));
		}

		/// <summary>
		/// シリアライズ情報を取得する
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Border", this.Border, typeof(BorderSetting));
			info.AddValue("Marker", this.Marker, typeof(MarkerSetting));
			info.AddValue("Numeric", this.Numeric, typeof(NumericSetting));
		}

		/// <summary>
		/// クローンを作成する
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone()
		{
			// Cloning each part means the copy's border, marker and numeric settings can be edited
			// independently of the source.
			EdgeSetting result = new EdgeSetting();
			result.Border = (BorderSetting)this.Border.Clone();
			result.Marker = (MarkerSetting)this.Marker.Clone();
			result.Numeric = (NumericSetting)this.Numeric.Clone();
			return result;
		}

		/// <summary>
		/// 境界線設定
		/// </summary>
		public BorderSetting Border
		{
			get
			{
				return this.border;
			}
			set
			{
				this.border = value;
			}
		}

		/// <summary>
		/// 目盛り設定
		/// </summary>
		public MarkerSetting Marker
		{
			get
			{
				return this.marker;
			}
			set
			{
				this.marker = value;
			}
		}

		/// <summary>
		/// 目盛り値設定
		/// </summary>
		public NumericSetting Numeric
		{
			get
			{
				return this.numeric;
			}
			set
			{
				this.numeric = value;
			}
		}
	}

	/// <summary>
	/// Gives the three part classes a shared Enabled flag and Clone contract; RulerDrawer checks
	/// Enabled before drawing any part.
	/// </summary>
	public interface IEdgePartsSetting : ICloneable
	{
		bool Enabled
		{
			get;
			set;
		}
	}

	/// <summary>
	/// 境界線の設定を保持するクラス。シリアライズ可能。
	/// </summary>
	[Serializable()]
	public class BorderSetting : IEdgePartsSetting
	{
		/// <summary>表示の有無</summary>
		private bool enabled;
		/// <summary>境界線の線幅</summary>
		private int size;
		/// <summary>境界線の色</summary>
		private RGBColor color;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BorderSetting()
		{
			// Default border is disabled, 1 px thick and black.
			this.Enabled = false;
			this.Size = 1;
			this.Color = new RGBColor(0, 0, 0);
		}

		/// <summary>
		/// 逆シリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public BorderSetting(SerializationInfo info, StreamingContext context)
		{
			// Keys must match those written by GetObjectData in the same class.
			this.Enabled = info.GetBoolean("Enabled");
			this.Size = info.GetInt32("Size");
			this.Color = (RGBColor)info.GetValue("Color", typeof(RGBColor));
		}

		/// <summary>
		/// シリアライズ情報を取得する
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Enabled", this.Enabled);
			info.AddValue("Size", this.Size);
			info.AddValue("Color", this.Color, typeof(RGBColor));
		}

		/// <summary>
		/// クローンを作成する
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone()
		{
			BorderSetting result = new BorderSetting();
			result.Enabled = this.Enabled;
			result.Size = this.Size;
			result.Color = (RGBColor)this.Color.Clone();
			return result;
		}

		/// <summary>
		/// 表示の有無を取得または設定する
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		/// <summary>
		/// 境界線の線幅
		/// </summary>
		public int Size
		{
			get
			{
				return this.size;
			}
			set
			{
				// RulerDrawer uses this value as rectangle thickness for edge borders and as pen
				// width for diagonal borders.
				this.size = value;
			}
		}

		/// <summary>
		/// 境界線の色
		/// </summary>
		public RGBColor Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
	}

	/// <summary>
	/// 目盛りの設定を保持するクラス。シリアライズ可能。
	/// </summary>
	[Serializable()]
	public class MarkerSetting : IEdgePartsSetting
	{
		/// <summary>表示の有無</summary>
		private bool enabled;
		/// <summary>目盛り間隔</summary>
		private int interval;
		/// <summary>線幅</summary>
		private int size;
		/// <summary>線の色</summary>
		private RGBColor color;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MarkerSetting()
		{
			// Default marker is disabled, with a tick every 10 px, ticks 5 px long, and black.
			this.Enabled = false;
			this.Interval = 10;
			this.Size = 5;
			this.Color = new RGBColor(0, 0, 0);
		}

		/// <summary>
		/// 逆シリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public MarkerSetting(SerializationInfo info, StreamingContext context)
		{
			// Keys must match GetObjectData; Interval is read as an Int32, as it is written.
			this.Enabled = info.GetBoolean("Enabled");
			this.Interval = info.GetInt32("Interval");
			this.Size = info.GetInt32("Size");
			this.Color = (RGBColor)info.GetValue("Color", typeof(RGBColor));
		}

		/// <summary>
		/// シリアライズ情報を取得する
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Enabled", this.Enabled);
			info.AddValue("Interval", this.Interval);
			info.AddValue("Size", this.Size);
			info.AddValue("Color", this.Color, typeof(RGBColor));
		}

		/// <summary>
		/// クローンを作成する
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone()
		{
			MarkerSetting result = new MarkerSetting();
			result.Enabled = this.Enabled;
			result.Interval = this.Interval;
			result.Size = this.Size;
			result.Color = (RGBColor)this.Color.Clone();
			return result;
		}

		/// <summary>
		/// 表示の有無を取得または設定する
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		/// <summary>
		/// 目盛り間隔
		/// </summary>
		public int Interval
		{
			get
			{
				return this.interval;
			}
			// RulerDrawer's loops add this value on each step, so it must be positive for those
			// loops to finish.
			set
			{
				this.interval = value;
			}
		}

		/// <summary>
		/// 線幅
		/// </summary>
		public int Size
		{
			get
			{
				return this.size;
			}
			set
			{
				// In RulerDrawer this is a tick's length across the edge rather than its
				// thickness: edge ticks are always 1 px thick, and labelled ticks use this value
				// times 1.5.
				this.size = value;
			}
		}

		/// <summary>
		/// 線の色
		/// </summary>
		public RGBColor Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
	}

	/// <summary>
	/// 目盛り値の設定を保持するクラス。シリアライズ可能。
	/// </summary>
	[Serializable()]
	public class NumericSetting : IEdgePartsSetting
	{
		/// <summary>表示の有無</summary>
		private bool enabled;
		/// <summary>目盛り値の間隔</summary>
		private int interval;
		/// <summary>目盛り値の中心に対する相対位置</summary>
		private int offset;
		/// <summary>フォント情報</summary>
		private FontData font;
		/// <summary>目盛り値の色</summary>
		private RGBColor color;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NumericSetting()
		{
			// Default labels are disabled, appear every 100 px with no offset, and are black.
			this.Enabled = false;
			this.Interval = 100;
			this.Offset = 0;
			this.Font = new FontData("MS UI Gothic", 9, false, false);
			this.Color = new RGBColor(0, 0, 0);
		}

		/// <summary>
		/// 逆シリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public NumericSetting(SerializationInfo info, StreamingContext context)
		{
			// Keys must match GetObjectData; Font and Color are restored through their own
			// serialization.
			this.Enabled = info.GetBoolean("Enabled");
			this.Interval = info.GetInt32("Interval");
			this.Offset = info.GetInt32("Offset");
			this.Font = (FontData)info.GetValue("Font", typeof(FontData));
			this.Color = (RGBColor)info.GetValue("Color", typeof(RGBColor));
		}

		/// <summary>
		/// シリアライズ情報を取得する
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Enabled", this.Enabled);
			info.AddValue("Interval", this.Interval);
			info.AddValue("Offset", this.Offset);
			info.AddValue("Font", this.Font, typeof(FontData));
			info.AddValue("Color", this.Color, typeof(RGBColor));
		}

		/// <summary>
		/// クローンを作成する
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone()
		{
			// Font and Color are cloned so the copy does not share those objects with the source.
			NumericSetting result = new NumericSetting();
			result.Enabled = this.Enabled;
			result.Interval = this.Interval;
			result.Offset = this.Offset;
			result.Font = (FontData)this.Font.Clone();
			result.Color = (RGBColor)this.Color.Clone();
			return result;
		}

		/// <summary>
		/// 表示の有無を取得または設定する
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		/// <summary>
		/// 目盛り値の間隔
		/// </summary>
		public int Interval
		{
			get
			{
				return this.interval;
			}
			set
			{
				// Sets the step between labels; as with the marker Interval, it must be positive
				// for the drawing loops to end.
				this.interval = value;
			}
		}

		/// <summary>
		/// 目盛り値の中心に対する相対位置
		/// </summary>
		public int Offset
		{
			get
			{
				return this.offset;
			}
			set
			{
				// For edge labels this is added along the edge after centring; for diagonal labels
				// RulerDrawer applies it to both x and y.
				this.offset = value;
			}
		}

		/// <summary>
		/// フォント情報
		/// </summary>
		public FontData Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}

		/// <summary>
		/// 目盛り値の色
		/// </summary>
		public RGBColor Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
	}
}
