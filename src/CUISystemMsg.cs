using UnityEngine;

/// <summary>A short system message (a UI content text) shown above the page for a few seconds.</summary>
public class CUISystemMsg : MonoBehaviour
{
	const float m_fShowTime = 3.0f;

	string m_sMessage;
	float m_fTimer = 0.0f;

	public static void Popup( int iUIContentID )
	{
		CUISystemMsg msg = CUICheckDialog.GetDialog<CUISystemMsg>();
		msg.m_sMessage = CommonData.UIContent( iUIContentID );
		msg.m_fTimer = m_fShowTime;
		Debug.Log( "SystemMsg " + iUIContentID + ": " + msg.m_sMessage );
	}

	void Update()
	{
		m_fTimer -= Time.deltaTime;
	}

	void OnGUI()
	{
		GUI.depth = CUICheckDialog.GUIDepth + 1;
		if( m_fTimer > 0.0f )
		{
			GUI.matrix = CUICommon.GUIMatrix;
			GUI.Label( new Rect( 212.0f, 344.0f, 600.0f, 80.0f ), m_sMessage );
		}
	}
}
