using UnityEngine;

/// <summary>
/// A list of rows in a frame of the layout, scrolled by dragging up and down. m_fnOnGUI draws each
/// visible cell inside a group at the cell's offset, so a cell draws from (0, 0).
/// </summary>
public class CUIScrollMenu : MonoBehaviour
{
	public delegate void OnGUIFunc( int iColIdx, int iRowIdx );

	public string m_sName = string.Empty;
	public Rect m_rFrameRect = new Rect( 0, 0, 400, 400 );
	public float m_fGridWidth = 400.0f;
	public float m_fGridHeight = 80.0f;
	public int m_iColCount = 1;
	public int m_iRowCount = 0;
	public int m_iGUIDepth = 0;
	public OnGUIFunc m_fnOnGUI = null;

	public bool bLocked = false;
	/// <summary>The last touch scrolled the menu (a tap then is not a click).</summary>
	public bool bDragged = false;
	/// <summary>No snapping to a whole row when a drag ends.</summary>
	public bool bNoReposition = false;
	/// <summary>Draggable even when all the rows fit in the frame.</summary>
	public bool bAlwaysDraggableY = false;

	float m_fScroll = 0.0f;
	bool m_bTouching = false;
	float m_fDragDistance = 0.0f;

	public void Initialize()
	{
		m_fScroll = Mathf.Clamp( m_fScroll, 0.0f, _MaxScroll() );
	}

	public void GotoRow( int iRow )
	{
		m_fScroll = Mathf.Clamp( iRow * m_fGridHeight, 0.0f, _MaxScroll() );
	}

	float _MaxScroll()
	{
		int iRows = ( m_iRowCount + m_iColCount - 1 ) / m_iColCount;
		return Mathf.Max( 0.0f, iRows * m_fGridHeight - m_rFrameRect.height );
	}

	void Update()
	{
		if( MGameInput.IsTouch() )
		{
			m_bTouching = CUICommon.Scale( m_rFrameRect ).Contains( MGameInput.Position );
			m_fDragDistance = 0.0f;
			bDragged = false;
		}
		else if( m_bTouching && Input.GetMouseButton( 0 ) )
		{
			float fDelta = MGameInput.DeltaPosition.y / CUICommon.ScaleY;
			m_fDragDistance += Mathf.Abs( fDelta );
			if( m_fDragDistance > 10.0f )
			{
				bDragged = true;
			}
			if( !bLocked && ( bAlwaysDraggableY || _MaxScroll() > 0.0f ) )
			{
				m_fScroll = Mathf.Clamp( m_fScroll - fDelta, 0.0f, _MaxScroll() );
			}
		}
		else if( m_bTouching && MGameInput.IsTouchEnd() )
		{
			m_bTouching = false;
			if( bDragged && !bNoReposition && !bLocked && m_fGridHeight > 0.0f )
			{
				GotoRow( Mathf.RoundToInt( m_fScroll / m_fGridHeight ) );
			}
		}
	}

	void OnGUI()
	{
		GUI.depth = m_iGUIDepth;
		if( m_fnOnGUI == null )
		{
			return;
		}
		GUI.matrix = CUICommon.GUIMatrix;
		GUI.BeginGroup( m_rFrameRect );
		for( int i = 0; i < m_iRowCount; i++ )
		{
			int iCol = i % m_iColCount;
			int iRow = i / m_iColCount;
			float y = iRow * m_fGridHeight - m_fScroll;
			if( y + m_fGridHeight <= 0.0f || y >= m_rFrameRect.height )
			{
				continue;
			}
			GUI.BeginGroup( new Rect( iCol * m_fGridWidth, y, m_fGridWidth, m_fGridHeight ) );
			m_fnOnGUI( iCol, iRow );
			GUI.EndGroup();
		}
		GUI.EndGroup();
	}
}
