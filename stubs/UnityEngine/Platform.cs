// Engine stand-in: application, time, input, prefs, device info, logging, web requests and the
// Android bridge. Plain replacements; the Android activity only logs the calls made to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = 60;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get; internal set; } =
			Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "game-prefs" );

		/// <summary>At the end of the frame: destroys all but the kept objects, then builds the scene.</summary>
		public static void LoadLevel( string name )
		{
			EngineHost.s_Loads.Add( new KeyValuePair<string, AsyncOperation>( name, null ) );
		}

		public static AsyncOperation LoadLevelAdditiveAsync( string name )
		{
			AsyncOperation op = new AsyncOperation( int.MaxValue );
			EngineHost.s_Loads.Add( new KeyValuePair<string, AsyncOperation>( name, op ) );
			return op;
		}

	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void _Advance( float step )
		{
			deltaTime = step;
			time += step;
			// This clock moves by the simulated step, not by wall-clock time as Unity's
			// realtimeSinceStartup does, so pauses and slow frames do not show in it.
			realtimeSinceStartup += step;
			frameCount++;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public enum KeyCode { None, Escape, F12 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The mouse stands for one finger while it is down.</summary>
		public static int touchCount { get { return EngineHost.s_bMouseHeld || EngineHost.s_bMouseUp ? 1 : 0; } }

		public static Touch GetTouch( int index )
		{
			Touch t = new Touch();
			t.position = mousePosition;
			t.deltaPosition = new Vector2( EngineHost.s_MouseDelta.x, -EngineHost.s_MouseDelta.y );
			t.phase = EngineHost.s_bMouseDown ? TouchPhase.Began : EngineHost.s_bMouseUp ? TouchPhase.Ended
				: EngineHost.s_MouseDelta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
			return t;
		}

		/// <summary>Screen pixels with y upward.</summary>
		public static Vector3 mousePosition
		{
			get { return new Vector3( EngineHost.s_MousePos.x, Screen.height - EngineHost.s_MousePos.y, 0 ); }
		}

		public static bool GetMouseButton( int button ) { return button == 0 && EngineHost.s_bMouseHeld; }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && EngineHost.s_bMouseDown; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && EngineHost.s_bMouseUp; }
		public static bool GetKeyUp( KeyCode key ) { return EngineHost.s_KeysUp.Contains( key ); }
	}

	/// <summary>Kept in memory; written to a file under Application.persistentDataPath on Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string _File { get { return Path.Combine( Application.persistentDataPath, "prefs.txt" ); } }

		static Dictionary<string, string> _Values
		{
			get
			{
				if( s_Values == null )
				{
					s_Values = new Dictionary<string, string>();
					if( File.Exists( _File ) )
					{
						foreach( string line in File.ReadAllLines( _File ) )
						{
							int tab = line.IndexOf( '\t' );
							if( tab > 0 )
							{
								s_Values[_Unescape( line.Substring( 0, tab ) )] = _Unescape( line.Substring( tab + 1 ) );
							}
						}
					}
				}
				return s_Values;
			}
		}

		internal static void _Reload()
		{
			s_Values = null;
		}

		static string _Escape( string s ) { return s.Replace( "\\", "\\\\" ).Replace( "\t", "\\t" ).Replace( "\n", "\\n" ); }
		static string _Unescape( string s ) { return s.Replace( "\\n", "\n" ).Replace( "\\t", "\t" ).Replace( "\\\\", "\\" ); }

		public static void SetInt( string key, int value ) { _Values[key] = "i" + value; }
		public static void SetString( string key, string value ) { _Values[key] = "s" + value; }

		public static int GetInt( string key, int defaultValue = 0 )
		{
			string v;
			int i;
			return _Values.TryGetValue( key, out v ) && v[0] == 'i' && int.TryParse( v.Substring( 1 ), out i ) ? i : defaultValue;
		}

		public static string GetString( string key, string defaultValue = "" )
		{
			string v;
			return _Values.TryGetValue( key, out v ) && v[0] == 's' ? v.Substring( 1 ) : defaultValue;
		}

		public static bool HasKey( string key ) { return _Values.ContainsKey( key ); }
		public static void DeleteKey( string key ) { _Values.Remove( key ); }
		public static void DeleteAll() { _Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory( Application.persistentDataPath );
			StringBuilder sb = new StringBuilder();
			foreach( KeyValuePair<string, string> kv in _Values )
			{
				sb.Append( _Escape( kv.Key ) ).Append( '\t' ).Append( _Escape( kv.Value ) ).Append( '\n' );
			}
			File.WriteAllText( _File, sb.ToString() );
		}
	}

	/// <summary>Read from this machine where it tells; the graphics figures are fixed.</summary>
	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int systemMemorySize { get { return (int)( GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / ( 1024 * 1024 ) ); } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsVertexPrograms { get { return true; } }
		/// <summary>
		/// Every format is reported as supported in this stub, while Unity answers for the actual
		/// graphics device.
		/// </summary>
		public static bool SupportsRenderTextureFormat( RenderTextureFormat format ) { return true; }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min( uint.MaxValue, GC.GetTotalMemory( false ) ); } }
	}

	/// <summary>Writes to standard output and keeps the lines in EngineHost.Log.</summary>
	public static class Debug
	{
		public static void Log( object message )
		{
			string line = message == null ? "Null" : message.ToString();
			EngineHost.Log.Add( line );
			Console.WriteLine( line );
		}

		public static void LogWarning( object message )
		{
			// Warnings are logged as plain lines here, and errors only get a text prefix, while
			// Unity records each with its own log type.
			Log( message );
		}

		public static void LogError( object message )
		{
			Log( "Error: " + message );
		}
	}

	/// <summary>A plain GET (http(s) or file), done when it is made.</summary>
	public class WWW : YieldInstruction
	{
		static HttpClient s_Client = new HttpClient() { Timeout = TimeSpan.FromSeconds( 3 ) };

		public string url;
		public string error;
		public byte[] bytes = new byte[0];

		public WWW( string url )
		{
			this.url = url;
			try
			{
				if( url.StartsWith( "file://" ) )
				{
					bytes = File.ReadAllBytes( new Uri( url ).LocalPath );
				}
				else
				{
					HttpResponseMessage r = s_Client.GetAsync( url ).GetAwaiter().GetResult();
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if( !r.IsSuccessStatusCode )
					{
						error = ( (int)r.StatusCode ).ToString() + " " + r.ReasonPhrase;
					}
				}
			}
			catch( Exception e )
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString( bytes ); } }
	}

	public class AndroidJavaObject
	{
		protected string m_sName;

		public AndroidJavaObject( string className )
		{
			m_sName = className;
		}

		/// <summary>The activity of the game: each call is logged as "activity call Method(args)".</summary>
		public void Call( string method, params object[] args )
		{
			Debug.Log( "activity call " + method + "(" + string.Join( ", ", args ) + ")" );
		}

		public T GetStatic<T>( string field )
		{
			// Whatever T is asked for, this builds a new object named after the class and field,
			// so any T other than AndroidJavaObject fails the cast; Unity reads the real static
			// field value.
			return (T)(object)new AndroidJavaObject( m_sName + "." + field );
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className )
		{
		}
	}
}
