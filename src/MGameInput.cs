using UnityEngine;

/// <summary>The touch, read from the mouse: positions in GUI space (pixels, y downward).</summary>
public class MGameInput
{
	/// <summary>A touch began this frame.</summary>
	public static bool IsTouch()
	{
		return Input.GetMouseButtonDown( 0 );
	}

	/// <summary>The touch ended this frame.</summary>
	public static bool IsTouchEnd()
	{
		return Input.GetMouseButtonUp( 0 );
	}

	public static Vector2 Position
	{
		get { return new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ); }
	}

	/// <summary>How far the touch moved since the last frame.</summary>
	public static Vector2 DeltaPosition
	{
		get
		{
			if( Input.touchCount == 0 )
			{
				return Vector2.zero;
			}
			Vector2 delta = Input.GetTouch( 0 ).deltaPosition;
			return new Vector2( delta.x, -delta.y );
		}
	}
}
