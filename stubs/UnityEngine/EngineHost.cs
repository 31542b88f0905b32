// Engine stand-in: the frame loop. EngineHost is the stand-in-only API that the host program
// (example/) and the tests drive: it builds scenes through SceneBuilder, runs frames, feeds
// input and keeps what each frame drew. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Object> s_Destroyed = new List<Object>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
		internal static List<KeyValuePair<string, AsyncOperation>> s_Loads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static bool s_bBuilding;
		internal static bool s_bMakingAsset;
		internal static List<string> s_Drawn = new List<string>();
		internal static List<Vector3> s_GLVertices = new List<Vector3>();
		internal static List<Color> s_GLColors = new List<Color>();
		static List<string> s_LastScreen = new List<string>();
		static Dictionary<string, int> s_LevelIndex = new Dictionary<string, int>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		// input
		internal static Vector2 s_MousePos, s_PressPos;
		internal static bool s_bMouseHeld, s_bMouseDown, s_bMouseUp;
		internal static Vector2 s_MouseDelta;
		internal static List<KeyCode> s_KeysUp = new List<KeyCode>();

		/// <summary>Builds the named scene in code; false when the scene is not part of this program.</summary>
		public static Func<string, bool> SceneBuilder;

		/// <summary>Every line that Debug wrote, in order.</summary>
		public static List<string> Log = new List<string>();

		/// <summary>Exceptions of the scripts are logged like the engine does; set this to rethrow them.</summary>
		public static bool RethrowExceptions;

		/// <summary>What the last frame drew: label and button texts and texture names.</summary>
		public static List<string> Screen { get { return s_LastScreen; } }

		/// <summary>Vertices and colours given to GL in the current frame.</summary>
		public static List<Vector3> GLVertices { get { return s_GLVertices; } }
		public static List<Color> GLColors { get { return s_GLColors; } }

		public static void SetScreenSize( int width, int height )
		{
			UnityEngine.Screen.width = width;
			UnityEngine.Screen.height = height;
		}

		public static void SetPersistentDataPath( string path )
		{
			Application.persistentDataPath = path;
			PlayerPrefs._Reload();
		}

		/// <summary>Objects made inside this call are templates (prefabs): not in the scene, never woken.</summary>
		public static GameObject CreateTemplate( string name, Action<GameObject> setup )
		{
			bool was = s_bMakingAsset;
			s_bMakingAsset = true;
			GameObject go = new GameObject( name );
			if( setup != null )
			{
				setup( go );
			}
			s_bMakingAsset = was;
			return go;
		}

		/// <summary>Loads a scene the way the engine does at start: nothing is destroyed.</summary>
		public static void LoadFirstScene( string name )
		{
			_Build( name );
		}

		public static void Press( float x, float y )
		{
			s_MouseDelta = Vector2.zero;
			s_MousePos = new Vector2( x, y );
			s_PressPos = s_MousePos;
			s_bMouseHeld = true;
			s_bMouseDown = true;
		}

		public static void MoveTo( float x, float y )
		{
			Vector2 p = new Vector2( x, y );
			s_MouseDelta = p - s_MousePos;
			s_MousePos = p;
		}

		public static void Release()
		{
			s_bMouseHeld = false;
			s_bMouseUp = true;
		}

		public static void KeyUp( KeyCode key )
		{
			s_KeysUp.Add( key );
		}

		/// <summary>A press and a release at a point of the screen (y downward), one frame each.</summary>
		public static void Tap( float x, float y )
		{
			Press( x, y );
			Frame();
			Release();
			Frame();
		}

		public static void Run( float seconds, float step = 1f / 30f )
		{
			int frames = (int)Math.Round( seconds / step );
			for( int i = 0; i < frames; i++ )
			{
				Frame( step );
			}
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, camera callbacks, OnGUI by GUI.depth, then the
		/// destroys and level loads of the frame.
		/// </summary>
		public static void Frame( float step = 1f / 30f )
		{
			Time._Advance( step );
			s_GLVertices.Clear();
			s_GLColors.Clear();

			foreach( MonoBehaviour mb in _Live() )
			{
				if( !mb.m_bStarted && mb.m_bAwoken && _Runs( mb ) )
				{
					mb.m_bStarted = true;
					_Call( mb, "Start" );
				}
			}
			foreach( GameObject go in s_Objects.ToArray() )
			{
				if( go && go.active )
				{
					foreach( Component c in go.m_Components.ToArray() )
					{
						c._Tick( step );
					}
				}
			}
			// Only Start, Update, OnPostRender, OnRenderImage, OnGUI, Awake, OnDestroy and
			// OnLevelWasLoaded are called; FixedUpdate and LateUpdate never run, unlike Unity.
			foreach( MonoBehaviour mb in _Live() )
			{
				if( mb.m_bStarted && _Runs( mb ) )
				{
					_Call( mb, "Update" );
				}
			}
			// Coroutines keep running while their object is inactive; Unity stops them when the
			// object is deactivated.
			foreach( Coroutine co in s_Coroutines.ToArray() )
			{
				if( !co.m_bDone && _Ready( co ) )
				{
					_Step( co );
				}
			}
			s_Coroutines.RemoveAll( co => co.m_bDone || !co.m_Owner );

			foreach( MonoBehaviour mb in _Live() )
			{
				if( mb.m_bStarted && _Runs( mb ) && mb.GetComponent<Camera>() )
				{
					_Call( mb, "OnPostRender" );
					RenderTexture rt = mb.GetComponent<Camera>().targetTexture;
					// The target texture is passed as both source and destination; Unity passes
					// the camera's rendered image as source and the target (null for the screen)
					// as destination.
					_Call( mb, "OnRenderImage", rt, rt );
				}
			}
			// OnGUI runs once per frame with a single event; Unity calls it at least twice per
			// frame, for Layout and Repaint, and again for each input event.
			_OnGUI();
			s_bMouseDown = false;
			s_bMouseUp = false;
			s_MouseDelta = Vector2.zero;
			s_KeysUp.Clear();
			_EndOfFrame();
		}

		/// <summary>Saves the prefs, as the engine does when the program quits.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
		}

		/// <summary>Drops every object, kept ones included, for a fresh start (tests).</summary>
		public static void Reset()
		{
			foreach( GameObject go in s_Objects )
			{
				go.m_bDestroyed = true;
				foreach( Component c in go.m_Components )
				{
					c.m_bDestroyed = true;
				}
			}
			s_Objects.Clear();
			s_Destroyed.Clear();
			s_Coroutines.Clear();
			s_PendingAwake.Clear();
			s_Loads.Clear();
			s_LastScreen = new List<string>();
			s_KeysUp.Clear();
			s_bMouseHeld = s_bMouseDown = s_bMouseUp = false;
			Log.Clear();
		}

		static void _OnGUI()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( MonoBehaviour mb in _Live() )
			{
				if( mb.m_bStarted && _Runs( mb ) && _Method( mb.GetType(), "OnGUI" ) != null )
				{
					list.Add( mb );
				}
			}
			// lower depth is on top: it gets the event first
			List<MonoBehaviour> sorted = new List<MonoBehaviour>( list );
			sorted.Sort( ( a, b ) =>
			{
				int c = a.m_iGUIDepth.CompareTo( b.m_iGUIDepth );
				return c != 0 ? c : list.IndexOf( a ).CompareTo( list.IndexOf( b ) );
			} );
			s_Drawn = new List<string>();
			foreach( GameObject go in s_Objects )
			{
				GUITexture gt = go && go.active ? go.GetComponent<GUITexture>() : null;
				if( gt && gt.enabled && gt.texture && gt.color.a > 0f )
				{
					s_Drawn.Add( "[" + gt.texture.name + "]" );
				}
			}
			Event.current = new Event();
			Event.current.mousePosition = s_MousePos;
			Event.current.type = s_bMouseUp ? EventType.MouseUp : s_bMouseDown ? EventType.MouseDown
				: ( s_bMouseHeld && s_MouseDelta != Vector2.zero ) ? EventType.MouseDrag : EventType.Repaint;
			foreach( MonoBehaviour mb in sorted )
			{
				if( !mb || !_Runs( mb ) )
				{
					continue;
				}
				GUI._Reset();
				_Call( mb, "OnGUI" );
				mb.m_iGUIDepth = GUI.depth;
			}
			s_LastScreen = s_Drawn;
		}

		static void _EndOfFrame()
		{
			while( s_Destroyed.Count > 0 || s_Loads.Count > 0 )
			{
				_FlushDestroyed();
				if( s_Loads.Count > 0 )
				{
					KeyValuePair<string, AsyncOperation> load = s_Loads[0];
					s_Loads.RemoveAt( 0 );
					if( load.Value == null )
					{
						foreach( GameObject go in s_Objects.ToArray() )
						{
							if( go && !_Root( go ).m_bKeep )
							{
								Object.Destroy( go );
							}
						}
						_FlushDestroyed();
						Application.loadedLevelName = load.Key;
					}
					_Build( load.Key );
					if( load.Value != null )
					{
						load.Value.m_iDoneFrame = Time.frameCount + 1;
					}
				}
			}
		}

		static void _Build( string name )
		{
			s_bBuilding = true;
			bool known = false;
			try
			{
				known = SceneBuilder != null && SceneBuilder( name );
			}
			finally
			{
				s_bBuilding = false;
			}
			List<MonoBehaviour> pending = new List<MonoBehaviour>( s_PendingAwake );
			s_PendingAwake.Clear();
			foreach( MonoBehaviour mb in pending )
			{
				_Wake( mb );
			}
			int index;
			// Scene indices follow the order scenes are first built here, not the build-settings
			// order that Unity uses.
			if( !s_LevelIndex.TryGetValue( name, out index ) )
			{
				index = s_LevelIndex.Count;
				s_LevelIndex[name] = index;
			}
			foreach( MonoBehaviour mb in _Live() )
			{
				if( mb.m_bAwoken )
				{
					_Call( mb, "OnLevelWasLoaded", index );
				}
			}
		}

		static void _FlushDestroyed()
		{
			while( s_Destroyed.Count > 0 )
			{
				Object[] list = s_Destroyed.ToArray();
				s_Destroyed.Clear();
				foreach( Object o in list )
				{
					if( o is MonoBehaviour mb && mb.m_bAwoken )
					{
						_Call( mb, "OnDestroy" );
					}
					if( o is GameObject go )
					{
						s_Objects.Remove( go );
						if( (object)go.transform.m_Parent != null )
						{
							go.transform.m_Parent.m_Children.Remove( go.transform );
						}
					}
				}
			}
		}

		static GameObject _Root( GameObject go )
		{
			Transform t = go.transform;
			while( (object)t.m_Parent != null )
			{
				t = t.m_Parent;
			}
			return t.gameObject;
		}

		static bool _Runs( MonoBehaviour mb )
		{
			return mb && mb.enabled && mb.gameObject.active;
		}

		static List<MonoBehaviour> _Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject go in s_Objects.ToArray() )
			{
				if( !go )
				{
					continue;
				}
				foreach( Component c in go.m_Components.ToArray() )
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if( mb )
					{
						list.Add( mb );
					}
				}
			}
			return list;
		}

		internal static void _RegisterTree( GameObject go )
		{
			go.m_bAsset = false;
			s_Objects.Add( go );
			foreach( Transform child in go.transform.m_Children )
			{
				_RegisterTree( child.gameObject );
			}
		}

		internal static void _WakeTree( GameObject go )
		{
			foreach( Component c in go.m_Components.ToArray() )
			{
				_Wake( c );
			}
			foreach( Transform child in go.transform.m_Children.ToArray() )
			{
				_WakeTree( child.gameObject );
			}
		}

		internal static void _Wake( Component c )
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if( mb == null || mb.m_bAwoken || c.gameObject.m_bAsset )
			{
				return;
			}
			if( s_bBuilding )
			{
				if( !s_PendingAwake.Contains( mb ) )
				{
					s_PendingAwake.Add( mb );
				}
				return;
			}
			if( mb.gameObject.active )
			{
				mb.m_bAwoken = true;
				_Call( mb, "Awake" );
			}
		}

		static MethodInfo _Method( Type type, string method )
		{
			string key = type.FullName + ":" + method;
			MethodInfo mi;
			if( !s_Methods.TryGetValue( key, out mi ) )
			{
				for( Type t = type; t != null && mi == null; t = t.BaseType )
				{
					mi = t.GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				}
				s_Methods[key] = mi;
			}
			return mi;
		}

		internal static void _Call( MonoBehaviour mb, string method, params object[] args )
		{
			MethodInfo mi = _Method( mb.GetType(), method );
			if( mi == null )
			{
				return;
			}
			try
			{
				object r = mi.Invoke( mb, mi.GetParameters().Length == 0 ? null : args );
				if( r is IEnumerator )
				{
					mb.StartCoroutine( (IEnumerator)r );
				}
			}
			catch( TargetInvocationException e )
			{
				Debug.LogError( e.InnerException.ToString() );
				if( RethrowExceptions )
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
				}
			}
		}

		static bool _Ready( Coroutine co )
		{
			if( co.m_Wait is WaitForSeconds )
			{
				return Time.time >= co.m_fWakeTime;
			}
			if( co.m_Wait is AsyncOperation )
			{
				return ( (AsyncOperation)co.m_Wait ).isDone;
			}
			if( co.m_Wait is Coroutine )
			{
				return ( (Coroutine)co.m_Wait ).m_bDone;
			}
			return true;
		}

		internal static void _Step( Coroutine co )
		{
			try
			{
				if( !co.m_Routine.MoveNext() )
				{
					co.m_bDone = true;
					return;
				}
			}
			catch( Exception e )
			{
				co.m_bDone = true;
				Debug.LogError( e.ToString() );
				if( RethrowExceptions )
				{
					throw;
				}
				return;
			}
			co.m_Wait = co.m_Routine.Current;
			if( co.m_Wait is WaitForSeconds )
			{
				co.m_fWakeTime = Time.time + ( (WaitForSeconds)co.m_Wait ).m_fSeconds;
			}
		}
	}
}
