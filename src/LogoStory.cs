using UnityEngine;

/// <summary>
/// One story board of the intro: its pictures and subtitles are drawn while its animation plays;
/// when the clip (or the queued "fadeout") ends it calls m_fnOnFadeOut, then m_fnOnOver, and goes
/// away.
/// </summary>
public class LogoStory : MonoBehaviour
{
	public delegate void OnEvent();

	public OnEvent m_fnOnFadeOut = null;
	public OnEvent m_fnOnOver = null;

	Texture m_tFront;
	Texture m_tGrey;
	Texture m_tSubtitle1;
	Texture m_tSubtitle2;
	bool m_bOver = false;

	public void SetTexture( Texture front, Texture grey, Texture subtitle1, Texture subtitle2 )
	{
		m_tFront = front;
		m_tGrey = grey;
		m_tSubtitle1 = subtitle1;
		m_tSubtitle2 = subtitle2;
	}

	/// <summary>The story board's id, for the log.</summary>
	public void SetStoryID( int iID )
	{
		Debug.Log( "Story board " + iID );
	}

	void Update()
	{
		if( m_bOver || animation.isPlaying )
		{
			return;
		}
		m_bOver = true;
		if( m_fnOnFadeOut != null )
		{
			m_fnOnFadeOut();
		}
		if( m_fnOnOver != null )
		{
			m_fnOnOver();
		}
		Destroy( gameObject );
	}

	void OnGUI()
	{
		GUI.depth = 1;
		GUI.matrix = CUICommon.GUIMatrix;
		CUICommon.DrawTexture( m_tGrey, 0.0f, 0.0f, CUICommon.BaseX, CUICommon.BaseY );
		CUICommon.DrawTexture( m_tFront, 0.0f, 0.0f, CUICommon.BaseX, CUICommon.BaseY );
		CUICommon.DrawTexture( m_tSubtitle1, 112.0f, 600.0f, 800.0f, 60.0f );
		CUICommon.DrawTexture( m_tSubtitle2, 112.0f, 660.0f, 800.0f, 60.0f );
	}
}
