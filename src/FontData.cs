/*
 * Holds a font's name, size, bold flag and italic flag as a plain value that can be serialized and
 * cloned, and converts to and from System.Drawing.Font. An instance is built from the four values,
 * from an existing Font, or from SerializationInfo. GetObjectData writes under the same four keys
 * that the serialization constructor reads, so the key strings in both places must stay identical.
 * ToFont and ToString read only the four properties.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Zalbemex
{
	/// <summary>
	/// フォントを表すデータ構造を実装します。
	/// </summary>
	[Serializable]
	public class FontData : ISerializable, ICloneable
	{
		/// <summary>
		/// Backing fields with no validation on set, so a null name or any size value is accepted
		/// until ToFont builds a real Font.
		/// </summary>
		private string name;
		private float size;
		private bool bold;
		private bool italic;

		/// <summary>
		/// フォントを初期化します。
		/// </summary>
		/// <param name="name">フォント名</param>
		/// <param name="size">フォントサイズ</param>
		/// <param name="bold">太字かどうか</param>
		/// <param name="italic">斜体かどうか</param>
		public FontData(string name, float size, bool bold, bool italic)
		{
			this.Name = name;
			this.Size = size;
			this.Bold = bold;
			this.Italic = italic;
		}

		/// <summary>
		/// フォントを初期化します。
		/// </summary>
		/// <param name="font">フォント</param>
		public FontData(Font font)
		{
			// Only these four values are kept, so underline, strikeout and the font's unit are
			// dropped. Size is read in the font's own Unit, while ToFont always builds in points.
			this.Name = font.Name;
			this.Size = font.Size;
			this.Bold = font.Bold;
			this.Italic = font.Italic;
		}

		/// <summary>
		/// シリアル化した情報から初期化します。
		/// </summary>
		/// <param name="info">シリアル化情報</param>
		/// <param name="context">シリアル化ストリームのメタデータ</param>
		public FontData(SerializationInfo info, StreamingContext context)
		{
			// Each key must match the names used in GetObjectData; SerializationInfo throws if a
			// key is absent.
			this.Name = info.GetString("Name");
			this.Size = info.GetSingle("Size");
			this.Bold = info.GetBoolean("Bold");
			this.Italic = info.GetBoolean("Italic");
		}

		/// <summary>
		/// シリアル化ストリームからシリアル化します。
		/// </summary>
		/// <param name="info">シリアル化情報</param>
		/// <param name="context">シリアル化ストリームのメタデータ</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", this.Name);
			info.AddValue("Size", this.Size);
			info.AddValue("Bold", this.Bold);
			info.AddValue("Italic", this.Italic);
		}
		
		/// <summary>
		/// 現在のインスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		public object Clone()
		{
			// Goes through the value constructor; sharing the name string is harmless because
			// strings are immutable.
			return new FontData(this.Name, this.Size, this.Bold, this.Italic);
		}

		/// <summary>
		/// フォント名を取得または設定します。
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// フォントサイズを取得または設定します。
		/// </summary>
		public float Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// 太字かどうかを取得または設定します。
		/// </summary>
		public bool Bold
		{
			get { return bold; }
			set { bold = value; }
		}

		/// <summary>
		/// 斜体かどうかを取得または設定します。
		/// </summary>
		public bool Italic
		{
			get { return italic; }
			set { italic = value; }
		}

		/// <summary>
		/// String を返します。
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			// Example: "Arial", bold and italic, size 10.5 gives "Arial(B, I), 10.5pt"; with
			// neither flag it gives "Arial, 10.5pt". Size is formatted with the current culture.
			string result = string.Empty;
			result += Name;
			if (Bold || Italic) { result += "("; }
			if (Bold) { result += "B"; }
			if (Bold && Italic) { result += ", "; }
			if (Italic) { result += "I"; }
			if (Bold || Italic) { result += ")"; }
			result += ", ";
			result += Size;
			result += "pt";
			return result;
		}

		/// <summary>
		/// 標準のフォント型に変換します。
		/// </summary>
		/// <returns>フォント</returns>
		public Font ToFont()
		{
			// Zero is FontStyle.Regular, which is kept when neither flag is set; the three
			// branches cover the other combinations.
			FontStyle style = 0;
			if (Bold && !Italic) {
				style = FontStyle.Bold;
			}
			else if (Bold && Italic) {
				style = FontStyle.Bold | FontStyle.Italic;
			}
			else if (!Bold && Italic) {
				style = FontStyle.Italic;
			}
			return new Font(this.Name, this.Size, style);
		}
	}
}
