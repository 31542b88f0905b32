// Stand-in for the T store billing of the KR build: it only logs. Nothing is ever bought.
public class TStoreIAP
{
	static TStoreIAP m_Instance = new TStoreIAP();

	public static TStoreIAP Instance
	{
		get { return m_Instance; }
	}

	public void InitActivity()
	{
		UnityEngine.Debug.Log( "TStore activity" );
	}
}
