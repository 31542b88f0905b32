using UnityEngine;

/// <summary>The main page's menu beside the stations: its child objects, shown or hidden together.</summary>
public class MainPageMenu : MonoBehaviour
{
	public void ShowMenu( bool bShow )
	{
		for( int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild( i ).gameObject.SetActiveRecursively( bShow );
		}
	}
}
