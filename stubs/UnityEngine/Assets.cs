// Engine stand-in: assets loaded from the Resources folder of the build output, and the plain
// components (cameras, renderers, colliders, animation, sound) the scripts touch. Nothing is drawn
// or heard: textures keep their size, GL keeps its vertices, sounds and animations keep time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		internal TextAsset( byte[] bytes )
		{
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }

		public string text
		{
			get
			{
				using( StreamReader r = new StreamReader( new MemoryStream( m_Bytes ), Encoding.UTF8, true ) )
				{
					return r.ReadToEnd();
				}
			}
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D( int width, int height )
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, RGB565, ARGB4444, ARGB1555, Default }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTextureFormat format;
		public int depth;

		public RenderTexture( int width, int height, int depth, RenderTextureFormat format )
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
			name = "RenderTexture";
		}
	}

	public class Shader : Object
	{
	}

	public class Font : Object
	{
	}

	/// <summary>Keeps what is set on it.</summary>
	public class Material : Object
	{
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		public Shader shader = new Shader();

		/// <summary>
		/// The shader source is ignored and shader stays an empty Shader; Unity compiles the source
		/// into the material's shader.
		/// </summary>
		public Material( string shaderSource )
		{
		}

		public Texture mainTexture
		{
			get { return GetTexture( "_MainTex" ); }
			set { SetTexture( "_MainTex", value ); }
		}

		/// <summary>
		/// Always true in this stub; Unity returns false when the pass cannot be used, and nothing
		/// should then be drawn with it.
		/// </summary>
		public bool SetPass( int pass ) { return true; }
		public void SetTexture( string prop, Texture tex ) { m_Textures[prop] = tex; }
		public Texture GetTexture( string prop ) { Texture t; return m_Textures.TryGetValue( prop, out t ) ? t : null; }
		public void SetColor( string prop, Color color ) { m_Colors[prop] = color; }
		public void SetTextureScale( string prop, Vector2 scale ) { m_Scales[prop] = scale; }
		public Vector2 GetTextureScale( string prop ) { Vector2 s; return m_Scales.TryGetValue( prop, out s ) ? s : Vector2.one; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>Plays nothing; keeps time so that isPlaying ends with the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float time;
		bool m_bPlaying;

		public bool isPlaying { get { return m_bPlaying; } }

		public void Play()
		{
			time = 0;
			m_bPlaying = clip != null;
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		internal override void _Tick( float dt )
		{
			if( !m_bPlaying )
			{
				return;
			}
			time += dt;
			if( time >= clip.length )
			{
				if( loop && clip.length > 0 )
				{
					time %= clip.length;
				}
				else
				{
					m_bPlaying = false;
				}
			}
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>A reference into the engine that compares equal to null once its owner is destroyed.</summary>
	public class TrackedReference
	{
		internal Object m_Owner;

		public static implicit operator bool( TrackedReference r )
		{
			return !ReferenceEquals( r, null ) && r.m_Owner;
		}

		public static bool operator ==( TrackedReference a, TrackedReference b )
		{
			if( !a || !b )
			{
				return !a && !b;
			}
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( TrackedReference a, TrackedReference b ) { return !( a == b ); }
		public override bool Equals( object o ) { return ReferenceEquals( this, o ); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this ); }
	}

	public class AnimationState : TrackedReference
	{
		public string name;
		public float time;
		public float length;
	}

	/// <summary>Clips with lengths; one plays at a time, then the queued ones in turn.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, float> m_Clips = new Dictionary<string, float>();
		AnimationState m_Current;
		List<AnimationState> m_Queue = new List<AnimationState>();

		public void AddClip( AnimationClip clip, string newName )
		{
			m_Clips[newName] = clip.length;
		}

		public bool isPlaying { get { return (object)m_Current != null; } }

		public bool Play( string name )
		{
			if( !m_Clips.ContainsKey( name ) )
			{
				return false;
			}
			m_Queue.Clear();
			m_Current = _State( name );
			return true;
		}

		/// <summary>
		/// fadeLength is ignored: the state starts at once with no blend, where Unity fades it in
		/// over fadeLength seconds.
		/// </summary>
		public AnimationState CrossFadeQueued( string name, float fadeLength, QueueMode mode )
		{
			if( !m_Clips.ContainsKey( name ) )
			{
				return null;
			}
			AnimationState state = _State( name );
			if( mode == QueueMode.PlayNow || (object)m_Current == null )
			{
				m_Queue.Clear();
				m_Current = state;
			}
			else
			{
				m_Queue.Add( state );
			}
			return state;
		}

		AnimationState _State( string name )
		{
			AnimationState s = new AnimationState();
			s.m_Owner = this;
			s.name = name;
			s.length = m_Clips[name];
			return s;
		}

		internal override void _OnCloned()
		{
			m_Clips = new Dictionary<string, float>( m_Clips );
			m_Current = null;
			m_Queue = new List<AnimationState>();
		}

		internal override void _Tick( float dt )
		{
			if( (object)m_Current == null || !enabled )
			{
				return;
			}
			m_Current.time += dt;
			// Every clip ends after one pass of its length whatever its wrap mode, so isPlaying
			// turns false; in Unity a looping clip keeps playing.
			if( m_Current.time >= m_Current.length )
			{
				m_Current = null;
				if( m_Queue.Count > 0 )
				{
					m_Current = m_Queue[0];
					m_Queue.RemoveAt( 0 );
				}
			}
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
		public Rect pixelInset;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int vertexCount { get { return vertices.Length; } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Collider : Component
	{
		/// <summary>
		/// No hit for any shape but BoxCollider in this stub, so sphere and capsule colliders are
		/// never struck by a ray, unlike Unity.
		/// </summary>
		public virtual bool Raycast( Ray ray, out RaycastHit hit, float distance )
		{
			hit = new RaycastHit();
			return false;
		}
	}

	/// <summary>An axis-aligned box in world space from its transform's position and scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		public Vector3 extents { get { return size * 0.5f; } }

		/// <summary>
		/// The box follows its transform's position and scale but not its rotation, unlike Unity,
		/// which tests the rotated box.
		/// </summary>
		public override bool Raycast( Ray ray, out RaycastHit hit, float distance )
		{
			hit = new RaycastHit();
			Vector3 scale = transform.lossyScale;
			Vector3 mid = transform.position + Vector3.Scale( center, scale );
			float tMin = 0f;
			float tMax = distance;
			for( int i = 0; i < 3; i++ )
			{
				float half = Math.Abs( size[i] * scale[i] ) * 0.5f;
				float lo = mid[i] - half;
				float hi = mid[i] + half;
				float o = ray.origin[i];
				float d = ray.direction[i];
				if( Math.Abs( d ) < 1e-9f )
				{
					if( o < lo || o > hi )
					{
						return false;
					}
					continue;
				}
				float t1 = ( lo - o ) / d;
				float t2 = ( hi - o ) / d;
				if( t1 > t2 )
				{
					float t = t1; t1 = t2; t2 = t;
				}
				tMin = Math.Max( tMin, t1 );
				tMax = Math.Min( tMax, t2 );
				if( tMin > tMax )
				{
					return false;
				}
			}
			hit.distance = tMin;
			hit.point = ray.GetPoint( tMin );
			hit.collider = this;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
	}

	/// <summary>Records the vertices and colours of the current frame; draws nothing.</summary>
	public static class GL
	{
		public const int LINES = 1;
		public const int QUADS = 7;
		static UnityEngine.Color s_Color = UnityEngine.Color.white;

		public static void Begin( int mode ) { }
		public static void End() { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Color( UnityEngine.Color c ) { s_Color = c; }
		public static void TexCoord2( float x, float y ) { }

		public static void Vertex3( float x, float y, float z )
		{
			EngineHost.s_GLVertices.Add( new Vector3( x, y, z ) );
			EngineHost.s_GLColors.Add( s_Color );
		}
	}

	/// <summary>Blit copies a texture into dest (null: the screen) as one full-viewport quad, kept like GL's.</summary>
	public static class Graphics
	{
		public static void Blit( Texture source, RenderTexture dest )
		{
			RenderTexture.active = dest;
			GL.Vertex3( 0f, 0f, 0f );
			GL.Vertex3( 1f, 0f, 0f );
			GL.Vertex3( 1f, 1f, 0f );
			GL.Vertex3( 0f, 1f, 0f );
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int m_iDoneFrame;

		internal AsyncOperation( int doneFrame )
		{
			m_iDoneFrame = doneFrame;
		}

		public bool isDone { get { return Time.frameCount >= m_iDoneFrame; } }
	}

	/// <summary>Loads by path without extension from the Resources folder beside the program.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static string[] s_Extensions = { ".txt", ".json", ".bytes", ".png", ".wav", ".ogg", ".ttf", ".mat", ".prefab", "" };

		public static string Root { get { return Path.Combine( AppContext.BaseDirectory, "Resources" ); } }

		public static Object Load( string path )
		{
			return Load( path, typeof( Object ) );
		}

		public static Object Load( string path, Type type )
		{
			foreach( string ext in s_Extensions )
			{
				string file = Path.Combine( Root, path + ext );
				if( ext.Length > 0 && File.Exists( file ) )
				{
					Object o = _LoadFile( file );
					if( o != null && type.IsInstanceOfType( o ) )
					{
						return o;
					}
				}
			}
			return null;
		}

		public static Object[] LoadAll( string folder, Type type )
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine( Root, folder );
			if( Directory.Exists( dir ) )
			{
				string[] files = Directory.GetFiles( dir );
				Array.Sort( files, StringComparer.Ordinal );
				foreach( string file in files )
				{
					Object o = _LoadFile( file );
					if( o != null && type.IsInstanceOfType( o ) )
					{
						list.Add( o );
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Unloads nothing in this stub; the operation only reports done on the next frame.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation( Time.frameCount + 1 );
		}

		public static Object[] FindObjectsOfTypeAll( Type type )
		{
			List<Object> list = new List<Object>();
			foreach( GameObject go in EngineHost.s_Objects )
			{
				if( !go )
				{
					continue;
				}
				if( type.IsInstanceOfType( go ) )
				{
					list.Add( go );
				}
				foreach( Component c in go.m_Components )
				{
					if( type.IsInstanceOfType( c ) )
					{
						list.Add( c );
					}
				}
			}
			foreach( Object o in s_Cache.Values )
			{
				if( type.IsInstanceOfType( o ) )
				{
					list.Add( o );
				}
			}
			return list.ToArray();
		}

		static Object _LoadFile( string file )
		{
			Object o;
			if( s_Cache.TryGetValue( file, out o ) )
			{
				return o;
			}
			byte[] bytes = File.ReadAllBytes( file );
			switch( Path.GetExtension( file ).ToLowerInvariant() )
			{
				case ".txt":
				case ".json":
				case ".bytes":
					o = new TextAsset( bytes );
					break;
				case ".png":
					int w = bytes.Length >= 24 ? ( bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19] ) : 0;
					int h = bytes.Length >= 24 ? ( bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23] ) : 0;
					o = new Texture2D( w, h );
					break;
				case ".wav":
				case ".ogg":
					AudioClip clip = new AudioClip();
					// bytes per second sit at offset 28 of a WAV header; the data follows the 44-byte header
					int rate = bytes.Length >= 44 ? BitConverter.ToInt32( bytes, 28 ) : 0;
					clip.length = rate > 0 ? ( bytes.Length - 44 ) / (float)rate : 0f;
					o = clip;
					break;
				case ".ttf":
					o = new Font();
					break;
				case ".mat":
					o = new Material( Encoding.UTF8.GetString( bytes ) );
					break;
				case ".prefab":
					// A prefab file gives an empty template named after the file, with no
					// components or children; Unity loads the saved hierarchy.
					o = EngineHost.CreateTemplate( Path.GetFileNameWithoutExtension( file ), null );
					break;
				default:
					return null;
			}
			o.name = Path.GetFileNameWithoutExtension( file );
			s_Cache[file] = o;
			return o;
		}
	}
}
