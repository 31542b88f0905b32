using UnityEngine;

/// <summary>Reads the base data files under bsc/ like the other tables.</summary>
public class BscDataParser : GUtTableLoader
{
	public bool ParseFromFile( string name )
	{
		TextAsset txt = Resources.Load( "bsc/" + name ) as TextAsset;
		if( txt == null )
		{
			return false;
		}
		return ParseText( txt.text );
	}
}
