using UnityEngine;

/// <summary>
/// The modal message box: a title, a message and up to two buttons; the first answers true and the
/// second false, and either closes it. With no button it is a wait box until Close(). It lives on
/// the dialog object that survives scene loads and draws above the pages, taking every tap while
/// shown.
/// </summary>
public class CUICheckDialog : MonoBehaviour
{
	public delegate void OnResult( bool result );

	public const int GUIDepth = -1000;
	const string m_sObjectName = "UIDialogs";

	string m_sTitle;
	string m_sMessage;
	string[] m_sButtons;
	OnResult m_fnOnResult;
	bool m_bVisible = false;
	int m_iButtonPosType = 0;
	bool m_bDynamicFont = false;
	static Texture m_tBackground = null;

	/// <summary>The component T on the surviving dialog object, made on first use.</summary>
	public static T GetDialog<T>() where T : MonoBehaviour
	{
		GameObject go = GameObject.Find( m_sObjectName );
		if( go == null )
		{
			go = new GameObject( m_sObjectName );
			DontDestroyOnLoad( go );
		}
		T dialog = go.GetComponent<T>();
		if( dialog == null )
		{
			dialog = go.AddComponent<T>();
		}
		return dialog;
	}

	public static void Popup( string title, string msg, string btn1, string btn2, OnResult callback )
	{
		CUICheckDialog dialog = GetDialog<CUICheckDialog>();
		dialog.m_sTitle = title;
		dialog.m_sMessage = msg;
		dialog.m_sButtons = new string[] { btn1, btn2 };
		dialog.m_fnOnResult = callback;
		dialog.m_iButtonPosType = 0;
		dialog.m_bDynamicFont = false;
		dialog.m_bVisible = true;
	}

	public static bool IsVisible()
	{
		return GetDialog<CUICheckDialog>().m_bVisible;
	}

	public static bool IsPoping()
	{
		return IsVisible();
	}

	public static void Close()
	{
		GetDialog<CUICheckDialog>().m_bVisible = false;
	}

	/// <summary>0: buttons side by side; 1: stacked, the first above.</summary>
	public static void SetButtonPosType( int iType )
	{
		GetDialog<CUICheckDialog>().m_iButtonPosType = iType;
	}

	public static void UseDynamicFont( bool bUse )
	{
		GetDialog<CUICheckDialog>().m_bDynamicFont = bUse;
	}

	void OnGUI()
	{
		GUI.depth = GUIDepth;
		if( !m_bVisible )
		{
			return;
		}
		int iPressed = DrawDialog( m_sTitle, m_sMessage, m_sButtons, m_iButtonPosType, m_bDynamicFont );
		if( iPressed >= 0 )
		{
			m_bVisible = false;
			if( m_fnOnResult != null )
			{
				m_fnOnResult( iPressed == 0 );
			}
		}
	}

	/// <summary>
	/// Draws a dialog box in the layout and swallows the taps around it; the index of the button
	/// tapped (null buttons are not shown), or -1.
	/// </summary>
	public static int DrawDialog( string title, string msg, string[] buttons, int iPosType, bool bDynamicFont )
	{
		GUI.matrix = CUICommon.GUIMatrix;
		if( !m_tBackground )
		{
			m_tBackground = (Texture)Resources.Load( "Common/alpha_60", typeof( Texture ) );
		}
		CUICommon.DrawTexture( m_tBackground, 212.0f, 184.0f, 600.0f, 400.0f );
		if( !string.IsNullOrEmpty( title ) )
		{
			GUI.Label( new Rect( 232.0f, 199.0f, 560.0f, 50.0f ), title );
		}
		if( bDynamicFont )
		{
			CUICommon.DrawLabelWithDynamicFont( new Rect( 232.0f, 259.0f, 560.0f, 220.0f ), msg, 24 );
		}
		else
		{
			GUI.Label( new Rect( 232.0f, 259.0f, 560.0f, 220.0f ), msg );
		}

		int iShown = 0;
		foreach( string button in buttons )
		{
			iShown += button != null ? 1 : 0;
		}
		int iPressed = -1;
		int iSlot = 0;
		for( int i = 0; i < buttons.Length; i++ )
		{
			if( buttons[i] == null )
			{
				continue;
			}
			Rect rect = iPosType == 1
				? new Rect( 412.0f, 424.0f + iSlot * 70.0f - ( iShown - 1 ) * 35.0f, 200.0f, 60.0f )
				: new Rect( 512.0f - iShown * 110.0f + iSlot * 220.0f + 10.0f, 494.0f, 200.0f, 60.0f );
			if( GUI.Button( rect, buttons[i] ) )
			{
				iPressed = i;
			}
			iSlot++;
		}
		GUI.Button( new Rect( 0.0f, 0.0f, CUICommon.BaseX, CUICommon.BaseY ), string.Empty, GUIStyle.none );
		return iPressed;
	}
}
