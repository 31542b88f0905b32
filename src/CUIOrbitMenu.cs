using UnityEngine;

/// <summary>
/// A row of stations around the focused one, laid out on the screen by the menu itself: a drag
/// sideways moves the focus one station a step, a tap on a station is handed to m_fnOnClick. The
/// line position (the menu's anchor) moves the row up and down.
/// </summary>
public class CUIOrbitMenu : MonoBehaviour
{
	public delegate void OnChangeIndex( int iIndex );
	public delegate void OnClick( CUIOrbitMenu menu, int iIndex, string sName );

	public bool m_bHorizontal = true;
	public GameObject[] Station = new GameObject[0];
	public float m_fParticleSize = 1.0f;
	public float m_fStationSpacing = 190.0f;
	public float m_fDragStep = 100.0f;
	public int m_iGUIDepth = 0;
	public OnChangeIndex m_fnOnChangeIndex = null;
	public OnClick m_fnOnClick = null;
	public bool bPause = false;
	public int iFocusIndex = 0;

	Vector3 m_vLinePos = Vector3.zero;
	bool m_bTouching = false;
	bool m_bDragged = false;
	float m_fDrag = 0.0f;

	public bool IsDragging
	{
		get { return m_bTouching && m_bDragged; }
	}

	public void InitMenuIndex( int iIndex )
	{
		_SetFocus( iIndex );
	}

	public void GotoStation( int iIndex )
	{
		_SetFocus( iIndex );
	}

	public void SetLineRenderPos( Vector3 pos )
	{
		m_vLinePos = pos;
	}

	void _SetFocus( int iIndex )
	{
		iFocusIndex = Mathf.Clamp( iIndex, 0, Station.Length - 1 );
		if( m_fnOnChangeIndex != null )
		{
			m_fnOnChangeIndex( iFocusIndex );
		}
	}

	void Update()
	{
		if( MGameInput.IsTouch() )
		{
			m_bTouching = !bPause;
			m_bDragged = false;
			m_fDrag = 0.0f;
		}
		else if( MGameInput.IsTouchEnd() )
		{
			m_bTouching = false;
		}
		else if( m_bTouching && !bPause )
		{
			Vector2 delta = MGameInput.DeltaPosition;
			m_fDrag += ( m_bHorizontal ? delta.x : delta.y ) / CUICommon.ScaleX;
			while( Mathf.Abs( m_fDrag ) >= m_fDragStep )
			{
				m_bDragged = true;
				int iStep = m_fDrag > 0.0f ? -1 : 1;
				m_fDrag += iStep * m_fDragStep;
				if( iFocusIndex + iStep >= 0 && iFocusIndex + iStep < Station.Length )
				{
					_SetFocus( iFocusIndex + iStep );
				}
			}
		}
	}

	/// <summary>The focused station in the middle, the others beside it; y follows the line position.</summary>
	Rect _StationRect( int i )
	{
		float fSize = ( i == iFocusIndex ? 160.0f : 120.0f ) * m_fParticleSize;
		float fOffset = ( i - iFocusIndex ) * m_fStationSpacing * m_fParticleSize;
		float x = ( m_bHorizontal ? CUICommon.BaseX * 0.5f + fOffset : CUICommon.BaseX * 0.5f ) - fSize * 0.5f;
		float y = ( m_bHorizontal ? 280.0f : 280.0f + fOffset ) - fSize * 0.5f - m_vLinePos.y * 100.0f;
		return new Rect( x, y, fSize, fSize );
	}

	void OnGUI()
	{
		GUI.depth = m_iGUIDepth;
		GUI.matrix = CUICommon.GUIMatrix;
		for( int i = 0; i < Station.Length; i++ )
		{
			Rect rect = _StationRect( i );
			ParticleRenderer pr = Station[i].GetComponent<ParticleRenderer>();
			if( pr && pr.materials.Length > 1 )
			{
				GUI.DrawTexture( rect, pr.materials[1].mainTexture );
				// the lock overlay shows while its texture scale is not zero
				if( pr.materials.Length > 2 && pr.materials[2].GetTextureScale( "_MainTex" ) != Vector2.zero )
				{
					GUI.DrawTexture( rect, pr.materials[2].mainTexture );
				}
			}
			if( GUI.Button( rect, string.Empty, GUIStyle.none ) && !bPause && !m_bDragged && m_fnOnClick != null )
			{
				m_fnOnClick( this, i, Station[i].name );
			}
		}
	}
}
