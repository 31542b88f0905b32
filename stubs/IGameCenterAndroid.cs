// Stand-in for the Android sign-in service: StartAuthorize signs in the user of this machine.
public class IGameCenterAndroid : IGameCenter
{
	/// <summary>The signed-in player, empty until StartAuthorize.</summary>
	public string PlayerID = string.Empty;

	public void StartAuthorize()
	{
		PlayerID = System.Environment.UserName;
		UnityEngine.Debug.Log( "GameCenter signed in " + PlayerID );
	}
}
