using UnityEngine;

/// <summary>
/// Calls m_fnOnGUI every GUI pass with the fade factor as GUI.color's alpha, in every state: Hide
/// draws with 0. A fade-in ends with a call at exactly 1 and then shows; a fade-out makes its last
/// call at exactly 0 while still FadeOut, then hides.
/// </summary>
public class CUIFadeInOut : MonoBehaviour
{
	public enum State
	{
		Show,
		Hide,
		FadeIn,
		FadeOut,
	}

	public delegate void OnGUIFunc( float fFadeFactor );

	public OnGUIFunc m_fnOnGUI = null;
	public int m_iGUIDepth = 0;

	State m_eState = State.Show;
	float m_fFactor = 1.0f;
	float m_fSpeed = 1.0f;

	public State state
	{
		get { return m_eState; }
	}

	public void Show()
	{
		m_eState = State.Show;
		m_fFactor = 1.0f;
	}

	public void Hide()
	{
		m_eState = State.Hide;
		m_fFactor = 0.0f;
	}

	public void FadeIn()
	{
		FadeIn( 1.0f );
	}

	/// <summary>Fades from the present factor up to 1 at the rate of a whole fade in fSeconds.</summary>
	public void FadeIn( float fSeconds )
	{
		m_eState = State.FadeIn;
		m_fSpeed = fSeconds > 0.0f ? 1.0f / fSeconds : float.MaxValue;
	}

	public void FadeOut()
	{
		FadeOut( 1.0f );
	}

	public void FadeOut( float fSeconds )
	{
		m_eState = State.FadeOut;
		m_fSpeed = fSeconds > 0.0f ? 1.0f / fSeconds : float.MaxValue;
	}

	void OnGUI()
	{
		GUI.depth = m_iGUIDepth;
		if( m_eState == State.FadeIn )
		{
			m_fFactor = Mathf.Min( 1.0f, m_fFactor + Time.deltaTime * m_fSpeed );
		}
		else if( m_eState == State.FadeOut )
		{
			m_fFactor = Mathf.Max( 0.0f, m_fFactor - Time.deltaTime * m_fSpeed );
		}

		State eBefore = m_eState;
		float fFactor = m_fFactor;
		Color color = GUI.color;
		color.a = fFactor;
		GUI.color = color;
		if( m_fnOnGUI != null )
		{
			m_fnOnGUI( fFactor );
		}

		// the callback may have started another fade; only an untouched one ends here
		if( m_eState == eBefore )
		{
			if( m_eState == State.FadeIn && m_fFactor >= 1.0f )
			{
				m_eState = State.Show;
			}
			else if( m_eState == State.FadeOut && m_fFactor <= 0.0f )
			{
				m_eState = State.Hide;
			}
		}
	}
}
