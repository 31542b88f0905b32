using System.Collections.Generic;
using UnityEngine;

/// <summary>The sound clips loaded from Resources/Sound, kept until Clear.</summary>
public class PlaySFX
{
	static Dictionary<string, AudioClip> m_mapClip = new Dictionary<string, AudioClip>();

	/// <summary>The clip of the name, null when there is none.</summary>
	public static AudioClip GetClip( string name )
	{
		AudioClip clip;
		if( !m_mapClip.TryGetValue( name, out clip ) )
		{
			clip = Resources.Load( "Sound/" + name, typeof( AudioClip ) ) as AudioClip;
			m_mapClip[name] = clip;
		}
		return clip;
	}

	public static void Clear()
	{
		m_mapClip.Clear();
	}
}
