using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects, each on an object of its own at its position: those of the page go with
/// the scene, PlayOverScene ones survive scene loads. A clip that is missing is skipped.
/// </summary>
public class SEPlayerManager : MonoBehaviour
{
	const float m_fFadeTime = 1.0f;

	List<AudioSource> m_Sources = new List<AudioSource>();
	float m_fFade = 0.0f;

	static SEPlayerManager _Manager( bool bOverScene )
	{
		string sName = bOverScene ? "SEPlayerOverScene" : "SEPlayer";
		GameObject go = GameObject.Find( sName );
		if( go == null )
		{
			go = new GameObject( sName );
			go.AddComponent<SEPlayerManager>();
			if( bOverScene )
			{
				DontDestroyOnLoad( go );
			}
		}
		return go.GetComponent<SEPlayerManager>();
	}

	public static void Play( string name, Vector3 pos )
	{
		Play( name, 1.0f, false, pos );
	}

	public static void Play( string name, float fVolume, bool bLoop, Vector3 pos )
	{
		_Manager( false )._Play( name, fVolume, bLoop, pos );
	}

	/// <summary>iChannel names the voice channel of the sound; sounds share the one output here.</summary>
	public static void Play( string name, float fVolume, bool bLoop, int iChannel, Vector3 pos )
	{
		Play( name, fVolume, bLoop, pos );
	}

	public static void PlayOverScene( string name, float fVolume, bool bLoop, Vector3 pos )
	{
		_Manager( true )._Play( name, fVolume, bLoop, pos );
	}

	public static void StopAll()
	{
		_Manager( false )._Stop();
	}

	/// <summary>The page's sounds fade out in a second and stop.</summary>
	public static void FadeOut()
	{
		_Manager( false ).m_fFade = m_fFadeTime;
	}

	void _Play( string name, float fVolume, bool bLoop, Vector3 pos )
	{
		AudioClip clip = PlaySFX.GetClip( name );
		if( !PlaySound.IsSoundEnabled || clip == null )
		{
			return;
		}
		GameObject go = new GameObject( "SE_" + name );
		go.transform.parent = transform;
		go.transform.position = pos;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = fVolume;
		source.loop = bLoop;
		source.Play();
		m_Sources.Add( source );
	}

	void _Stop()
	{
		foreach( AudioSource source in m_Sources )
		{
			Destroy( source.gameObject );
		}
		m_Sources.Clear();
		m_fFade = 0.0f;
	}

	void Update()
	{
		if( m_fFade > 0.0f )
		{
			m_fFade -= Time.deltaTime;
			foreach( AudioSource source in m_Sources )
			{
				source.volume = Mathf.Min( source.volume, Mathf.Max( 0.0f, m_fFade / m_fFadeTime ) );
			}
			if( m_fFade <= 0.0f )
			{
				_Stop();
			}
		}
		for( int i = m_Sources.Count - 1; i >= 0; i-- )
		{
			if( !m_Sources[i] || !m_Sources[i].isPlaying )
			{
				if( m_Sources[i] )
				{
					Destroy( m_Sources[i].gameObject );
				}
				m_Sources.RemoveAt( i );
			}
		}
	}
}
