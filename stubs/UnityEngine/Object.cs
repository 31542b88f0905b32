// Engine stand-in: a plain replacement for the engine's object model (objects, components,
// behaviours, transforms and coroutines), enough for the game's scripts to run. Not an engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		string m_sName = string.Empty;
		internal bool m_bDestroyed;

		public virtual string name { get { return m_sName; } set { m_sName = value; } }
		public HideFlags hideFlags { get; set; }

		public static implicit operator bool( Object o )
		{
			return !ReferenceEquals( o, null ) && !o.m_bDestroyed;
		}

		public static bool operator ==( Object a, Object b )
		{
			bool aNull = !a;
			bool bNull = !b;
			if( aNull || bNull )
			{
				return aNull && bNull;
			}
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		public override bool Equals( object o )
		{
			return ReferenceEquals( this, o );
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this );
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy( Object obj )
		{
			if( !obj )
			{
				return;
			}
			// The flag is set at once, so the object compares equal to null from this call on,
			// unlike Unity, which destroys it at the end of the frame.
			obj.m_bDestroyed = true;
			EngineHost.s_Destroyed.Add( obj );
			if( obj is GameObject go )
			{
				foreach( Transform child in go.transform.m_Children )
				{
					Destroy( child.gameObject );
				}
				foreach( Component c in go.m_Components )
				{
					Destroy( c );
				}
			}
		}

		public static void DestroyObject( Object obj )
		{
			Destroy( obj );
		}

		public static void DontDestroyOnLoad( Object obj )
		{
			GameObject go = obj as GameObject;
			if( go == null && obj is Component )
			{
				go = ( (Component)obj ).gameObject;
			}
			if( go != null )
			{
				go.m_bKeep = true;
			}
		}

		/// <summary>
		/// Clones an object with its children and components; references inside the copied
		/// hierarchy point at the copies.
		/// </summary>
		public static Object Instantiate( Object original )
		{
			if( !original )
			{
				return null;
			}
			GameObject src = original as GameObject;
			// Anything that is not a GameObject comes back as the same instance, while Unity also
			// clones a component or ScriptableObject passed in.
			if( src == null )
			{
				return original;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = _CloneTree( src, null, map );
			_CopyFields( src, map );
			copy.m_bAsset = false;
			EngineHost._RegisterTree( copy );
			EngineHost._WakeTree( copy );
			return copy;
		}

		static GameObject _CloneTree( GameObject src, Transform parent, Dictionary<object, object> map )
		{
			GameObject copy = new GameObject( src.name + "(Clone)", true );
			copy.tag = src.tag;
			copy.m_bActive = src.m_bActive;
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localScale = src.transform.localScale;
			copy.transform.localEulerAngles = src.transform.localEulerAngles;
			if( parent != null )
			{
				copy.transform.m_Parent = parent;
				parent.m_Children.Add( copy.transform );
			}
			foreach( Component c in src.m_Components )
			{
				if( c is Transform )
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance( c.GetType(), true );
				cc.m_GameObject = copy;
				copy.m_Components.Add( cc );
				map[c] = cc;
			}
			foreach( Transform child in src.transform.m_Children )
			{
				_CloneTree( child.gameObject, copy.transform, map );
			}
			return copy;
		}

		static void _CopyFields( GameObject src, Dictionary<object, object> map )
		{
			foreach( Component c in src.m_Components )
			{
				if( c is Transform )
				{
					continue;
				}
				Component cc = (Component)map[c];
				for( Type t = c.GetType(); t != null && t != typeof( Component ); t = t.BaseType )
				{
					foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					{
						object v = f.GetValue( c );
						object mapped;
						if( v != null && map.TryGetValue( v, out mapped ) )
						{
							v = mapped;
						}
						f.SetValue( cc, v );
					}
				}
				cc._OnCloned();
			}
			foreach( Transform child in src.transform.m_Children )
			{
				_CopyFields( child.gameObject, map );
			}
		}

		public static Object FindObjectOfType( Type type )
		{
			foreach( Object o in Resources.FindObjectsOfTypeAll( type ) )
			{
				if( o is Component && ( (Component)o ).gameObject.active )
				{
					return o;
				}
			}
			return null;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bKeep;
		internal bool m_bAsset;
		Transform m_Transform;

		public string tag = "Untagged";

		public GameObject() : this( "New Game Object" )
		{
		}

		public GameObject( string name ) : this( name, EngineHost.s_bMakingAsset )
		{
			if( !m_bAsset )
			{
				EngineHost.s_Objects.Add( this );
			}
		}

		internal GameObject( string name, bool asset )
		{
			this.name = name;
			m_bAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add( m_Transform );
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Active itself and under active parents.</summary>
		public bool active
		{
			get { return m_bActive && ( (object)m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.active ); }
			set
			{
				bool was = active;
				m_bActive = value;
				if( !was && active && !m_bAsset )
				{
					EngineHost._WakeTree( this );
				}
			}
		}

		public void SetActiveRecursively( bool state )
		{
			foreach( Transform child in m_Transform.m_Children )
			{
				child.gameObject.SetActiveRecursively( state );
			}
			active = state;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			c.m_GameObject = this;
			m_Components.Add( c );
			if( !m_bAsset )
			{
				EngineHost._Wake( c );
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent( typeof( T ) );
		}

		public Component GetComponent( Type type )
		{
			foreach( Component c in m_Components )
			{
				if( type.IsInstanceOfType( c ) && c )
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent( string type )
		{
			foreach( Component c in m_Components )
			{
				if( c.GetType().Name == type && c )
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach( Component c in m_Components )
			{
				if( c is T && c )
				{
					list.Add( (T)c );
				}
			}
			return list.ToArray();
		}

		public Component[] GetComponents( Type type )
		{
			List<Component> list = new List<Component>();
			foreach( Component c in m_Components )
			{
				if( type.IsInstanceOfType( c ) && c )
				{
					list.Add( c );
				}
			}
			return list.ToArray();
		}

		public static GameObject Find( string name )
		{
			foreach( GameObject go in EngineHost.s_Objects )
			{
				// Only the plain name is compared, so a path such as "a/b" finds nothing here,
				// unlike Unity's GameObject.Find, which accepts paths.
				if( go && go.name == name && go.active )
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag( string tag )
		{
			foreach( GameObject go in EngineHost.s_Objects )
			{
				// A tag that no active object has, whether defined or not, gives null here, unlike
				// Unity, which throws for a tag that is not defined.
				if( go && go.tag == tag && go.active )
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }
		public Animation animation { get { return m_GameObject.animation; } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return m_GameObject.GetComponent( type ); }
		public Component GetComponent( string type ) { return m_GameObject.GetComponent( type ); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public Component[] GetComponents( Type type ) { return m_GameObject.GetComponents( type ); }

		/// <summary>Calls the method of that name on every behaviour of the object.</summary>
		public void SendMessage( string method, object value )
		{
			foreach( MonoBehaviour mb in m_GameObject.GetComponents<MonoBehaviour>() )
			{
				EngineHost._Call( mb, method, value );
			}
		}

		internal virtual void _OnCloned() { }
		internal virtual void _Tick( float dt ) { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds( float seconds )
		{
			m_fSeconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal float m_fWakeTime;
		internal object m_Wait;
		internal bool m_bDone;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;
		internal int m_iGUIDepth;

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			Coroutine co = new Coroutine();
			co.m_Routine = routine;
			co.m_Owner = this;
			EngineHost.s_Coroutines.Add( co );
			EngineHost._Step( co );
			return co;
		}

	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalEuler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles
		{
			get { return m_LocalEuler; }
			set { m_LocalEuler = new Vector3( _Wrap( value.x ), _Wrap( value.y ), _Wrap( value.z ) ); }
		}

		public Vector3 eulerAngles
		{
			// The parent's angles are added per axis, which matches Unity only for turns about a
			// single axis; Unity composes the rotations as quaternions.
			get { return (object)m_Parent == null ? localEulerAngles : _WrapAll( m_Parent.eulerAngles + localEulerAngles ); }
			set { localEulerAngles = (object)m_Parent == null ? value : value - m_Parent.eulerAngles; }
		}

		/// <summary>Scale accumulated from the parents (rotation is not applied to positions).</summary>
		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? localScale : Vector3.Scale( m_Parent.lossyScale, localScale ); }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale( m_Parent.lossyScale, localPosition ); }
			set
			{
				if( (object)m_Parent == null )
				{
					localPosition = value;
				}
				else
				{
					Vector3 s = m_Parent.lossyScale;
					Vector3 d = value - m_Parent.position;
					localPosition = new Vector3( s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z );
				}
			}
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				if( (object)m_Parent != null )
				{
					m_Parent.m_Children.Remove( this );
				}
				m_Parent = value;
				if( (object)value != null )
				{
					value.m_Children.Add( this );
				}
				position = world;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild( int index )
		{
			return m_Children[index];
		}

		public Transform Find( string name )
		{
			// Only direct children are matched by name here, while Unity's Transform.Find also
			// follows a path such as "a/b".
			foreach( Transform t in m_Children )
			{
				if( t.gameObject.name == name )
				{
					return t;
				}
			}
			return null;
		}

		public void Rotate( Vector3 euler )
		{
			localEulerAngles = localEulerAngles + euler;
		}

		public void Rotate( float x, float y, float z )
		{
			Rotate( new Vector3( x, y, z ) );
		}

		static float _Wrap( float deg )
		{
			deg %= 360f;
			return deg < 0f ? deg + 360f : deg;
		}

		static Vector3 _WrapAll( Vector3 v )
		{
			return new Vector3( _Wrap( v.x ), _Wrap( v.y ), _Wrap( v.z ) );
		}
	}
}
