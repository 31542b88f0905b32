// Stand-in for the sign-in service (game center): Instance is the Android one.
public class IGameCenter
{
	static IGameCenterAndroid m_Instance = new IGameCenterAndroid();

	public static IGameCenter Instance
	{
		get { return m_Instance; }
	}

	public static void DoInit()
	{
		UnityEngine.Debug.Log( "GameCenter init" );
	}
}
