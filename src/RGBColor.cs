/*
 * Holds a red, green and blue triple as plain ints, built from three ints, from a
 * System.Drawing.Color or from serialized data, and turned back into a Color by ToColor.
 * Serialization is written by hand through ISerializable under the keys "R", "G" and "B". The
 * property setters do no range check.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;


namespace Zalbemex {
	/// <summary>
	/// RGBColor の概要の説明です。
	/// </summary>
	[Serializable()]
	public class RGBColor : ISerializable, ICloneable {
		private int r;
		private int g;
		private int b;
		
		//
		// コンストラクタ
		//
		public RGBColor( int r, int g, int b ) {
			this.R = r;
			this.G = g;
			this.B = b;
		}

		public RGBColor( Color color ) {
			this.R = color.R;
			this.G = color.G;
			this.B = color.B;
		}

		/// <summary>
		/// Deserialization constructor: the keys read here must stay the same as the ones
		/// GetObjectData writes.
		/// </summary>
		public RGBColor( SerializationInfo info, StreamingContext context ) {
			this.R = info.GetInt32( "R" );
			this.G = info.GetInt32( "G" );
			this.B = info.GetInt32( "B" );
		}

		public void GetObjectData( SerializationInfo info, StreamingContext context ) {
			info.AddValue( "R", this.R );
			info.AddValue( "G", this.G );
			info.AddValue( "B", this.B );
		}
		
		/// <summary>
		/// The copy goes through ToColor and Color.FromArgb, so any component outside 0 to 255
		/// makes Clone throw instead of copying.
		/// </summary>
		public object Clone() {
			return new RGBColor( this.ToColor() );
		}


		//
		// プロパティ
		//
		public int R {
			get { return this.r; }
			set { this.r = value; }
		}

		public int G {
			get { return this.g; }
			set { this.g = value; }
		}
		
		public int B {
			get { return this.b; }
			set { this.b = value; }
		}

		//
		// 処理
		//
		public Color ToColor() {
			return System.Drawing.Color.FromArgb( this.R, this.G, this.B );
		}
	} // RGBColor
} // Zalbemex
