using UnityEngine;

/// <summary>The player's character as the viewer shows it: it turns about its up axis.</summary>
public class CMainPlayer : MonoBehaviour
{
	/// <summary>Set once the character is loaded and may be turned.</summary>
	public bool ReadyUse = false;

	public void Rotate( float fDegree )
	{
		transform.Rotate( 0.0f, fDegree, 0.0f );
	}

	/// <summary>The facing in degrees (0 to 360) about each axis.</summary>
	public Vector3 FaceDegree
	{
		get { return transform.eulerAngles; }
	}
}
