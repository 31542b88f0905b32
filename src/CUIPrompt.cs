using System;
using UnityEngine;

/// <summary>A modal prompt of the page (the campaign teaser); onClose is called when it is closed.</summary>
public class CUIPrompt : MonoBehaviour
{
	public enum PromptID
	{
		CampaignTeaser,
	}

	// title, message and close button of each prompt
	static int[][] m_iTextIDs = { new int[] { 30001, 30002, 30003 } };

	int[] m_iShown = null;
	Action m_fnOnClose;

	/// <summary>True when the prompt opened; false when one is open already.</summary>
	public static bool Popup( PromptID id, Action onClose )
	{
		CUIPrompt prompt = CUICheckDialog.GetDialog<CUIPrompt>();
		if( prompt.m_iShown != null )
		{
			return false;
		}
		prompt.m_iShown = m_iTextIDs[(int)id];
		prompt.m_fnOnClose = onClose;
		return true;
	}

	void OnGUI()
	{
		GUI.depth = CUICheckDialog.GUIDepth;
		if( m_iShown == null )
		{
			return;
		}
		string[] buttons = { CommonData.UIContent( m_iShown[2] ) };
		if( CUICheckDialog.DrawDialog( CommonData.UIContent( m_iShown[0] ), CommonData.UIContent( m_iShown[1] ), buttons, 0, false ) == 0 )
		{
			m_iShown = null;
			if( m_fnOnClose != null )
			{
				m_fnOnClose();
			}
		}
	}
}
