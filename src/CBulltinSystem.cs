using UnityEngine;

/// <summary>Reads the game server's bulletin and hands it to the title page.</summary>
public class CBulltinSystem
{
	static CBulltinSystem m_Instance = new CBulltinSystem();

	public static CBulltinSystem Instance
	{
		get { return m_Instance; }
	}

	public void News()
	{
		K1DBRequest.GetBulletin( _OnResponse );
	}

	void _OnResponse( DBResultSet rs )
	{
		LogoPage page = Object.FindObjectOfType( typeof( LogoPage ) ) as LogoPage;
		if( page && rs.FetchRow() )
		{
			page.SendMessage( "_OnBulltinResponse", rs );
		}
	}
}
