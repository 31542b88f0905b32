using UnityEngine;

/// <summary>The main page's menu beside the stations: shown while the station menu is out.</summary>
public class MainPageMenu : MonoBehaviour
{
	public bool m_bShow = false;

	public void ShowMenu( bool bShow )
	{
		m_bShow = bShow;
	}
}
