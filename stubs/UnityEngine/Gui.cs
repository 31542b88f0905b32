// Engine stand-in: the immediate-mode GUI. Buttons answer a release inside their rect, taken back
// through GUI.matrix and the open groups; what is drawn with a visible colour is listed for the
// host instead of rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint, Layout, Used }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;

		public void Use()
		{
			type = EventType.Used;
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;

		public GUIContent() { }
		public GUIContent( string text ) { this.text = text ?? string.Empty; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.white;
		public Texture2D background;
	}

	/// <summary>Text is measured with a plain per-character width.</summary>
	public class GUIStyle
	{
		public string name = string.Empty;
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle( GUIStyle other )
		{
			name = other.name;
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			normal = new GUIStyleState();
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
		}

		static GUIStyle s_None = new GUIStyle();
		public static GUIStyle none { get { return s_None; } }

		public static implicit operator GUIStyle( string styleName )
		{
			return GUI.skin.GetStyle( styleName );
		}

		float _CharWidth { get { return ( fontSize > 0 ? fontSize : 14 ) * 0.5f; } }
		float _LineHeight { get { return ( fontSize > 0 ? fontSize : 14 ) * 1.25f; } }

		public float CalcHeight( GUIContent content, float width )
		{
			int lines = 0;
			foreach( string line in ( content.text ?? string.Empty ).Split( '\n' ) )
			{
				float w = line.Length * _CharWidth;
				lines += ( wordWrap && width > 0 && w > width ) ? (int)Math.Ceiling( w / width ) : 1;
			}
			return lines * _LineHeight;
		}

		public void CalcMinMaxWidth( GUIContent content, out float minWidth, out float maxWidth )
		{
			float max = 0;
			foreach( string line in ( content.text ?? string.Empty ).Split( '\n' ) )
			{
				max = Math.Max( max, line.Length * _CharWidth );
			}
			minWidth = Math.Min( max, _CharWidth );
			maxWidth = max;
		}

	}

	public class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle() { name = "box" };
		public GUIStyle label = new GUIStyle() { name = "label" };
		public GUIStyle button = new GUIStyle() { name = "button" };
		public GUIStyle window = new GUIStyle() { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle( string styleName )
		{
			foreach( GUIStyle s in new GUIStyle[] { box, label, button, window } )
			{
				if( string.Equals( s.name, styleName, StringComparison.OrdinalIgnoreCase ) )
				{
					return s;
				}
			}
			foreach( GUIStyle s in customStyles )
			{
				if( s != null && string.Equals( s.name, styleName, StringComparison.OrdinalIgnoreCase ) )
				{
					return s;
				}
			}
			return null;
		}

		public GUIStyle GetStyle( string styleName )
		{
			GUIStyle s = FindStyle( styleName );
			if( s == null )
			{
				Debug.LogWarning( "Unable to find style '" + styleName + "' in skin '" + name + "'" );
				return GUIStyle.none;
			}
			return s;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction( int id );

		static GUISkin s_DefaultSkin = new GUISkin() { name = "default" };
		static List<Rect> s_Groups = new List<Rect>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static GUISkin skin = s_DefaultSkin;
		public static Color color = Color.white;

		internal static void _Reset()
		{
			matrix = Matrix4x4.identity;
			depth = 0;
			skin = s_DefaultSkin;
			color = Color.white;
			s_Groups.Clear();
		}

		static Vector2 _Offset()
		{
			Vector2 o = Vector2.zero;
			foreach( Rect g in s_Groups )
			{
				o = o + new Vector2( g.x, g.y );
			}
			return o;
		}

		/// <summary>A point in the coordinates of the current group, or null when clipped away.</summary>
		static Vector2? _Mouse( Vector2 screen )
		{
			Vector2 p = matrix.inverse.MultiplyPoint( screen );
			Vector2 o = Vector2.zero;
			foreach( Rect g in s_Groups )
			{
				if( !new Rect( o.x + g.x, o.y + g.y, g.width, g.height ).Contains( p ) )
				{
					return null;
				}
				o = o + new Vector2( g.x, g.y );
			}
			return p - o;
		}

		static void _Draw( string what )
		{
			if( color.a > 0f && !string.IsNullOrEmpty( what ) )
			{
				EngineHost.s_Drawn.Add( what );
			}
		}

		/// <summary>A release inside the rect of a press that was inside it too.</summary>
		static bool _Hit( Rect position, EventType type )
		{
			if( Event.current.type != type )
			{
				return false;
			}
			Vector2? p = _Mouse( Event.current.mousePosition );
			Vector2? pressed = _Mouse( EngineHost.s_PressPos );
			return p.HasValue && position.Contains( p.Value ) && pressed.HasValue && position.Contains( pressed.Value );
		}

		public static bool Button( Rect position, string text )
		{
			return Button( position, text, skin.button );
		}

		public static bool Button( Rect position, string text, GUIStyle style )
		{
			_Draw( text.Length > 0 ? "<" + text + ">" : ( style != null && style.name.Length > 0 ? "<" + style.name + ">" : null ) );
			if( _Hit( position, EventType.MouseUp ) )
			{
				Event.current.Use();
				return true;
			}
			return false;
		}

		/// <summary>True on every frame the mouse is held inside; it leaves the event to others.</summary>
		public static bool RepeatButton( Rect position, string text, GUIStyle style )
		{
			if( !EngineHost.s_bMouseHeld )
			{
				return false;
			}
			Vector2? p = _Mouse( Event.current.mousePosition );
			return p.HasValue && position.Contains( p.Value );
		}

		public static void Label( Rect position, string text )
		{
			_Draw( text );
		}

		public static void Label( Rect position, string text, GUIStyle style )
		{
			_Draw( text );
		}

		public static void DrawTexture( Rect position, Texture image )
		{
			if( image )
			{
				_Draw( "[" + image.name + "]" );
			}
		}

		public static void BeginGroup( Rect position )
		{
			s_Groups.Add( position );
		}

		public static void EndGroup()
		{
			if( s_Groups.Count > 0 )
			{
				s_Groups.RemoveAt( s_Groups.Count - 1 );
			}
		}

		public static Rect Window( int id, Rect clientRect, WindowFunction func, string text, GUIStyle style )
		{
			BeginGroup( clientRect );
			// The window function runs at once inside the caller's group; Unity runs window
			// functions after the other OnGUI code and draws them on top.
			func( id );
			EndGroup();
			return clientRect;
		}

		/// <summary>
		/// Does nothing, so Window always returns the rect it was given; in Unity this lets the
		/// user drag the window.
		/// </summary>
		public static void DragWindow()
		{
		}
	}
}
