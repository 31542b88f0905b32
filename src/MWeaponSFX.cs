/*
 * Instantiates dragAtkPrefab under the object tagged "trail_dummy", or "mixed_trail_dummy" when
 * bMixed is set, and shows or hides it. bActive records the requested state, so an instance
 * created by a later Attach starts the same way. Attach destroys any previous instance first.
 */
using UnityEngine;


/// <summary>
/// 武器特效类，包括长按特效，挂载武器父节点（武器拖尾）.
/// SourceFile:/Scripts/MWeaponSFX.cs
/// </summary>
public class MWeaponSFX : MonoBehaviour
{
	public GameObject dragAtkPrefab = null;

	public bool bMixed = false;
    public bool bActive = false;

	GameObject objDragAtk = null;

	public void Start()
	{
		Attach( bMixed );
	}

	public void SetActive( bool active )
	{
        bActive = active;
		if( objDragAtk )
		{
			objDragAtk.active = active;
		}
	}

    public void Attach( bool is_knight )
	{
		if( objDragAtk )
        {
            DestroyObject( objDragAtk );
        }

		bMixed = is_knight;

		string dummyName = "trail_dummy";// 拖尾
		if( bMixed )
		{
			dummyName = "mixed_trail_dummy";
		}

		GameObject objWeaponParent = GameObject.FindGameObjectWithTag( dummyName );
		if( objWeaponParent )
		{
			objDragAtk = ( GameObject )Instantiate( dragAtkPrefab );
			if( objDragAtk )
			{
				objDragAtk.transform.parent = objWeaponParent.transform;
				objDragAtk.active = bActive;
			}
		}
	}
}
