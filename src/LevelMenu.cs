using UnityEngine;

/// <summary>The menu of the campaign levels, shown from the main page's level station.</summary>
public class LevelMenu : MonoBehaviour
{
	public bool m_bShow = false;

	public void ShowMenu( bool bShow )
	{
		m_bShow = bShow;
	}
}
