// Engine stand-in: the plain value types and maths the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y ) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static Vector2 one { get { return new Vector2( 1, 1 ); } }

		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		/// <summary>
		/// Equality here is exact per component, unlike Unity, whose == on vectors also returns
		/// true for vectors that differ only by a tiny rounding amount.
		/// </summary>
		public static bool operator ==( Vector2 a, Vector2 b ) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public override bool Equals( object o ) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public Vector3( float x, float y ) { this.x = x; this.y = y; this.z = 0; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }

		public float this[int i]
		{
			// Any index other than 0 or 1 reads or writes z in this stub, while Unity throws for
			// an index outside 0 to 2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if( i == 0 ) x = value; else if( i == 1 ) y = value; else z = value; }
		}

		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ", " + z.ToString( "F1" ) + ")"; }
	}

	/// <summary>Rotation placeholder: only the identity is used (GUI matrices).</summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }

		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
		public static Color black { get { return new Color( 0, 0, 0, 1 ); } }
		public static Color red { get { return new Color( 1, 0, 0, 1 ); } }
		public static Color cyan { get { return new Color( 0, 1, 1, 1 ); } }

		public static bool operator ==( Color x, Color y ) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=( Color x, Color y ) { return !( x == y ); }
		public override bool Equals( object o ) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public bool Contains( Vector2 p )
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}

		public bool Contains( Vector3 p )
		{
			return Contains( new Vector2( p.x, p.y ) );
		}

		public static bool operator ==( Rect a, Rect b ) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=( Rect a, Rect b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
		public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	/// <summary>Scale and translation only (the GUI matrices of the scripts).</summary>
	public struct Matrix4x4
	{
		public float sx, sy, sz, tx, ty, tz;

		public static Matrix4x4 identity { get { return TRS( Vector3.zero, Quaternion.identity, Vector3.one ); } }

		/// <summary>
		/// The rotation argument is ignored here, so the matrix holds only scale and translation,
		/// unlike Unity, whose TRS also applies the rotation.
		/// </summary>
		public static Matrix4x4 TRS( Vector3 pos, Quaternion q, Vector3 s )
		{
			Matrix4x4 m = new Matrix4x4();
			m.sx = s.x; m.sy = s.y; m.sz = s.z;
			m.tx = pos.x; m.ty = pos.y; m.tz = pos.z;
			return m;
		}

		public Vector3 MultiplyPoint( Vector3 p )
		{
			return new Vector3( p.x * sx + tx, p.y * sy + ty, p.z * sz + tz );
		}

		public Matrix4x4 inverse
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.sx = 1f / sx; m.sy = 1f / sy; m.sz = 1f / sz;
				m.tx = -tx / sx; m.ty = -ty / sy; m.tz = -tz / sz;
				return m;
			}
		}
	}

	public static class Mathf
	{
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static int Abs( int i ) { return Math.Abs( i ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Min( int a, int b ) { return Math.Min( a, b ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static int RoundToInt( float f ) { return (int)Math.Round( f ); }
	}

	/// <summary>Seeded, so runs repeat exactly.</summary>
	public static class Random
	{
		static System.Random s_Random = new System.Random( 1 );

		/// <summary>
		/// NextDouble never returns 1, so the value lies in [0, 1), while Unity's Random.value can
		/// also return 1.
		/// </summary>
		public static float value { get { return (float)s_Random.NextDouble(); } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin = origin;
			float m = direction.magnitude;
			this.direction = m > 0 ? direction / m : direction;
		}

		public Vector3 GetPoint( float distance ) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}
}
