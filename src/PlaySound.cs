using UnityEngine;

/// <summary>The music, on an object that survives scene loads, and the sound and music switches kept in the prefs.</summary>
public class PlaySound
{
	const string m_sTitleMusic = "SceneMusic_01";
	static AudioSource m_pMusic = null;

	public static bool IsSoundEnabled
	{
		get { return MPlayerPrefab.GetIntUnique( "SoundEnabled", 1 ) == 1; }
	}

	public static bool IsMusicEnabled
	{
		get { return MPlayerPrefab.GetIntUnique( "MusicEnabled", 1 ) == 1; }
	}

	public static void EnableSound( bool bEnable )
	{
		MPlayerPrefab.SetIntUnique( "SoundEnabled", bEnable ? 1 : 0 );
		if( !bEnable )
		{
			SEPlayerManager.StopAll();
		}
	}

	public static void EnableMusic( bool bEnable )
	{
		MPlayerPrefab.SetIntUnique( "MusicEnabled", bEnable ? 1 : 0 );
		if( !bEnable && m_pMusic )
		{
			m_pMusic.Stop();
		}
	}

	/// <summary>Loops the music of the name; the one playing already goes on.</summary>
	public static void PlayMusic( string name )
	{
		AudioClip clip = PlaySFX.GetClip( name );
		if( !IsMusicEnabled || clip == null )
		{
			return;
		}
		if( !m_pMusic )
		{
			GameObject go = new GameObject( "MusicPlayer" );
			Object.DontDestroyOnLoad( go );
			m_pMusic = go.AddComponent<AudioSource>();
		}
		if( m_pMusic.isPlaying && m_pMusic.clip == clip )
		{
			return;
		}
		m_pMusic.clip = clip;
		m_pMusic.loop = true;
		m_pMusic.Play();
	}

	public static void PlayTitleMusic()
	{
		PlayMusic( m_sTitleMusic );
	}

	/// <summary>Stops the music.</summary>
	public static void Clear()
	{
		if( m_pMusic )
		{
			m_pMusic.Stop();
		}
	}
}
