using UnityEngine;

/// <summary>The menu of the campaign levels: its child objects, shown or hidden together.</summary>
public class LevelMenu : MonoBehaviour
{
	public void ShowMenu( bool bShow )
	{
		for( int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild( i ).gameObject.SetActiveRecursively( bShow );
		}
	}
}
