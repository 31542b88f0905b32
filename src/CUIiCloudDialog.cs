using UnityEngine;

/// <summary>
/// The modal dialog of three buttons: the first answers 1, the second 2 and the third 0; any of
/// them closes it. It shares the surviving dialog object of CUICheckDialog.
/// </summary>
public class CUIiCloudDialog : MonoBehaviour
{
	public delegate void OnResult( int result );

	string m_sTitle;
	string m_sMessage;
	string[] m_sButtons;
	OnResult m_fnOnResult;
	bool m_bVisible = false;
	bool m_bDynamicFont = false;

	public static void Popup( string title, string msg, string btn1, string btn2, string btn3, OnResult callback )
	{
		CUIiCloudDialog dialog = CUICheckDialog.GetDialog<CUIiCloudDialog>();
		dialog.m_sTitle = title;
		dialog.m_sMessage = msg;
		dialog.m_sButtons = new string[] { btn1, btn2, btn3 };
		dialog.m_fnOnResult = callback;
		dialog.m_bDynamicFont = false;
		dialog.m_bVisible = true;
	}

	public static void UseDynamicFont( bool bUse )
	{
		CUICheckDialog.GetDialog<CUIiCloudDialog>().m_bDynamicFont = bUse;
	}

	void OnGUI()
	{
		GUI.depth = CUICheckDialog.GUIDepth;
		if( !m_bVisible )
		{
			return;
		}
		int iPressed = CUICheckDialog.DrawDialog( m_sTitle, m_sMessage, m_sButtons, 0, m_bDynamicFont );
		if( iPressed >= 0 )
		{
			m_bVisible = false;
			if( m_fnOnResult != null )
			{
				m_fnOnResult( iPressed == 2 ? 0 : iPressed + 1 );
			}
		}
	}
}
