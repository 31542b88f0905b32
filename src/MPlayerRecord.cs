using UnityEngine;

/// <summary>Counts the play time, kept in seconds in PR_PlayTime.</summary>
public class MPlayerRecord : MonoBehaviour
{
	float m_fPlayTime = 0.0f;

	void Awake()
	{
		Restart();
	}

	/// <summary>Goes on from the play time the prefs hold now.</summary>
	public void Restart()
	{
		m_fPlayTime = MPlayerPrefab.GetInt( "PR_PlayTime", 0 );
	}

	void Update()
	{
		int iBefore = (int)m_fPlayTime;
		m_fPlayTime += Time.deltaTime;
		if( (int)m_fPlayTime != iBefore )
		{
			MPlayerPrefab.SetInt( "PR_PlayTime", (int)m_fPlayTime );
		}
	}
}
