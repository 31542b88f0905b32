// Stand-in for the Tapjoy ad service: every call is logged, nothing is shown.
using UnityEngine;

public class ITapjoyAD
{
	public enum ADTYPE
	{
		STARTPAGE,
	}

	static ITapjoyAD m_Instance = new ITapjoyAD();

	public static ITapjoyAD Instance
	{
		get { return m_Instance; }
	}

	public static void DisplayAD( int type )
	{
		Debug.Log( "Tapjoy DisplayAD " + (ADTYPE)type );
	}

	public static void HideAD()
	{
		Debug.Log( "Tapjoy HideAD" );
	}

	public static void QueryTapjoyPoints()
	{
		Debug.Log( "Tapjoy QueryTapjoyPoints" );
	}
}
