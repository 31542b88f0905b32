using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The layout of the pages: 1024 x 768 units scaled to the screen (letterboxed or stretched), and
/// the drawing, font and language texture helpers they share.
/// </summary>
public class CUICommon
{
	public const float BaseX = 1024.0f;
	public const float BaseY = 768.0f;

	public static bool IsDrawSideMask = true;
	static bool m_bLetterBox = true;
	static int m_iWindowID = 1000;
	static Dictionary<string, Font> m_mapFont = new Dictionary<string, Font>();

	/// <summary>With the letter box the layout keeps its aspect (one scale, the rest as bars); without it, it stretches.</summary>
	public static float ScaleX
	{
		get { return m_bLetterBox ? Mathf.Min( Screen.width / BaseX, Screen.height / BaseY ) : Screen.width / BaseX; }
	}

	public static float ScaleY
	{
		get { return m_bLetterBox ? ScaleX : Screen.height / BaseY; }
	}

	public static float OffsetX
	{
		get { return ( Screen.width - BaseX * ScaleX ) * 0.5f; }
	}

	public static float OffsetY
	{
		get { return ( Screen.height - BaseY * ScaleY ) * 0.5f; }
	}

	public static Matrix4x4 GUIMatrix
	{
		get { return Matrix4x4.TRS( new Vector3( OffsetX, OffsetY, 0.0f ), Quaternion.identity, new Vector3( ScaleX, ScaleY, 1.0f ) ); }
	}

	public static bool Is960x640
	{
		get { return Screen.width == 960 && Screen.height == 640; }
	}

	public static bool Is1136x640
	{
		get { return Screen.width == 1136 && Screen.height == 640; }
	}

	/// <summary>A new id for each GUI window.</summary>
	public static int iWindowID
	{
		get { return m_iWindowID++; }
	}

	public static void EnableLetterBox( bool bEnable )
	{
		m_bLetterBox = bEnable;
	}

	/// <summary>
	/// Keeps a layout rect at its distance from the nearer side edge when the screen is wider than
	/// the layout.
	/// </summary>
	public static Rect NearScreen( Rect rect )
	{
		float fShift = OffsetX / ScaleX;
		rect.x += ( rect.x + rect.width * 0.5f > BaseX * 0.5f ) ? fShift : -fShift;
		return rect;
	}

	/// <summary>A layout rect in screen pixels.</summary>
	public static Rect Scale( Rect rect )
	{
		return new Rect( rect.x * ScaleX + OffsetX, rect.y * ScaleY + OffsetY, rect.width * ScaleX, rect.height * ScaleY );
	}

	public static void Scale( GUITexture pTexture )
	{
		if( pTexture )
		{
			pTexture.pixelInset = new Rect( pTexture.pixelInset.x * ScaleX, pTexture.pixelInset.y * ScaleY,
				pTexture.pixelInset.width * ScaleX, pTexture.pixelInset.height * ScaleY );
		}
	}

	public static void DrawTexture( Texture tex, Vector2 pos )
	{
		if( tex )
		{
			GUI.DrawTexture( new Rect( pos.x, pos.y, tex.width, tex.height ), tex );
		}
	}

	public static void DrawTexture( Texture tex, float x, float y, float w, float h )
	{
		if( tex )
		{
			GUI.DrawTexture( new Rect( x, y, w, h ), tex );
		}
	}

	public static void DrawLabel( Rect rect, string text, string styleName )
	{
		GUI.Label( rect, text, styleName );
	}

	public static void DrawLabel( Rect rect, string text, GUIStyle style )
	{
		GUI.Label( rect, text, style );
	}

	public static void DrawFontTexture( Texture tex, float x, float y )
	{
		DrawTexture( tex, new Vector2( x, y ) );
	}

	/// <summary>A label in the system font at the given size, for texts the game fonts may lack.</summary>
	public static void DrawLabelWithDynamicFont( Rect rect, string text, int iSize )
	{
		GUIStyle style = new GUIStyle();
		style.font = GetFont( "Arial" );
		style.fontSize = iSize;
		style.wordWrap = true;
		GUI.Label( rect, text, style );
	}

	/// <summary>A texture of the text in a system font; the texture is named after the text.</summary>
	public static Texture GetDynamicFontTexture( string text, string fontName, int iSize, int iWidth, int iHeight )
	{
		Texture2D tex = new Texture2D( iWidth, iHeight );
		tex.name = fontName + " " + iSize + ": " + text;
		return tex;
	}

	public static Font GetFont( string name )
	{
		Font font;
		if( !m_mapFont.TryGetValue( name, out font ) )
		{
			font = Resources.Load( "Font/" + name, typeof( Font ) ) as Font;
			m_mapFont[name] = font;
		}
		return font;
	}

	public static void ClearFonts()
	{
		m_mapFont.Clear();
	}

	/// <summary>The texture of the same name under path, else under fallback, else unchanged.</summary>
	public static void ReplaceTexture( ref Texture tex, string path, string fallback )
	{
		if( !tex )
		{
			return;
		}
		Texture found = Resources.Load( path.TrimEnd( '/' ) + "/" + tex.name, typeof( Texture ) ) as Texture;
		if( !found )
		{
			found = Resources.Load( fallback.TrimEnd( '/' ) + "/" + tex.name, typeof( Texture ) ) as Texture;
		}
		if( found )
		{
			tex = found;
		}
	}

	public static void ReplaceTextureArray( ref Texture[] texs, string path, string fallback )
	{
		if( texs == null )
		{
			return;
		}
		for( int i = 0; i < texs.Length; i++ )
		{
			ReplaceTexture( ref texs[i], path, fallback );
		}
	}

	/// <summary>
	/// Replaces every texture field of the behaviour by the one of the same name under the current
	/// language's path (sENGPath with ENG changed to the language), else under sENGPath.
	/// </summary>
	public static void AutoReplaceAllFontsAndTextures( MonoBehaviour pBehaviour, string sENGPath )
	{
		string sLangPath = sENGPath.Replace( "ENG", MutiLanguage.GetCurLanguage() );
		foreach( FieldInfo f in pBehaviour.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
		{
			if( typeof( Texture ).IsAssignableFrom( f.FieldType ) )
			{
				Texture tex = f.GetValue( pBehaviour ) as Texture;
				ReplaceTexture( ref tex, sLangPath, sENGPath );
				if( f.FieldType.IsInstanceOfType( tex ) )
				{
					f.SetValue( pBehaviour, tex );
				}
			}
			else if( f.FieldType == typeof( Texture[] ) )
			{
				Texture[] texs = f.GetValue( pBehaviour ) as Texture[];
				ReplaceTextureArray( ref texs, sLangPath, sENGPath );
			}
		}
	}
}
