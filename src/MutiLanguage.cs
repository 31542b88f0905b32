/// <summary>The language in force, kept in the prefs; ENG until one is set.</summary>
public class MutiLanguage
{
	static string[] m_sCodes = { "ENG", "TW", "CN", "KR", "JP", "DE", "FR" };

	public static string GetCurLanguage()
	{
		return MPlayerPrefab.GetStringUnique( "Language", "ENG" );
	}

	public static void SetCurLanguage( string lang )
	{
		MPlayerPrefab.SetStringUnique( "Language", lang );
	}

	/// <summary>Steps to the next code (the one before with bBack) that the operator allows.</summary>
	public static void SetNextLanguage( bool bBack )
	{
		int iCur = System.Array.IndexOf( m_sCodes, GetCurLanguage() );
		for( int i = 1; i <= m_sCodes.Length; i++ )
		{
			int iNext = ( ( iCur + ( bBack ? -i : i ) ) % m_sCodes.Length + m_sCodes.Length ) % m_sCodes.Length;
			if( CommonData.CheckAllowLang( m_sCodes[iNext] ) == m_sCodes[iNext] )
			{
				SetCurLanguage( m_sCodes[iNext] );
				return;
			}
		}
	}
}
