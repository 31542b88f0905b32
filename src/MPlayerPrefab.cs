using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved values over PlayerPrefs. Plain keys are backed up: Save() stores them as the
/// key list, a JSON array of an object of the int keys and one of the string keys. The *Unique keys
/// belong to this device and are never backed up.
/// </summary>
public class MPlayerPrefab
{
	const string m_sKeyNames = "MPlayerPrefab_Keys";
	const string m_sKeyList = "MPlayerPrefab_KeyList";
	const string m_sUnique = "Unique_";
	static bool m_bInit = false;

	public static void CheckInit()
	{
		if( !m_bInit )
		{
			Init();
		}
	}

	public static void Init()
	{
		m_bInit = true;
	}

	static List<string> _Names()
	{
		List<string> names = new List<string>();
		foreach( string name in PlayerPrefs.GetString( m_sKeyNames, string.Empty ).Split( '\n' ) )
		{
			if( name.Length > 2 )
			{
				names.Add( name );
			}
		}
		return names;
	}

	/// <summary>
	/// Keeps the key's name with its type ("i:" or "s:" before the key), or drops it when typedName
	/// is null; the list is written only when it changes.
	/// </summary>
	static void _SetName( string key, string typedName )
	{
		List<string> names = _Names();
		if( typedName != null && names.Contains( typedName ) )
		{
			return;
		}
		names.Remove( "i:" + key );
		names.Remove( "s:" + key );
		if( typedName != null )
		{
			names.Add( typedName );
		}
		PlayerPrefs.SetString( m_sKeyNames, string.Join( "\n", names ) );
	}

	public static int GetInt( string key, int defaultValue )
	{
		return PlayerPrefs.GetInt( key, defaultValue );
	}

	public static void SetInt( string key, int value )
	{
		PlayerPrefs.SetInt( key, value );
		_SetName( key, "i:" + key );
	}

	public static string GetString( string key, string defaultValue )
	{
		return PlayerPrefs.GetString( key, defaultValue );
	}

	public static void SetString( string key, string value )
	{
		PlayerPrefs.SetString( key, value );
		_SetName( key, "s:" + key );
	}

	public static bool HasKey( string key )
	{
		return PlayerPrefs.HasKey( key );
	}

	public static void DeleteKey( string key )
	{
		PlayerPrefs.DeleteKey( key );
		_SetName( key, null );
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		Save();
	}

	public static int GetIntUnique( string key, int defaultValue )
	{
		return PlayerPrefs.GetInt( m_sUnique + key, defaultValue );
	}

	public static void SetIntUnique( string key, int value )
	{
		PlayerPrefs.SetInt( m_sUnique + key, value );
	}

	public static string GetStringUnique( string key, string defaultValue )
	{
		return PlayerPrefs.GetString( m_sUnique + key, defaultValue );
	}

	public static string GetStringUnique( string key )
	{
		return GetStringUnique( key, string.Empty );
	}

	public static void SetStringUnique( string key, string value )
	{
		PlayerPrefs.SetString( m_sUnique + key, value );
	}

	public static bool HasKeyUnique( string key )
	{
		return PlayerPrefs.HasKey( m_sUnique + key );
	}

	/// <summary>Stores the key list of the plain keys as they are now, and writes the prefs.</summary>
	public static void Save()
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, string> strings = new Dictionary<string, string>();
		foreach( string name in _Names() )
		{
			string key = name.Substring( 2 );
			if( name[0] == 'i' )
			{
				ints[key] = PlayerPrefs.GetInt( key, 0 );
			}
			else
			{
				strings[key] = PlayerPrefs.GetString( key, string.Empty );
			}
		}
		PlayerPrefs.SetString( m_sKeyList, System.Text.Json.JsonSerializer.Serialize( new object[] { ints, strings } ) );
		PlayerPrefs.Save();
	}

	/// <summary>The key list as the last Save() stored it.</summary>
	public static string GetKeyList()
	{
		return PlayerPrefs.GetString( m_sKeyList, "[]" );
	}

	/// <summary>Restores the keys of a key list made by Save().</summary>
	public static void LoadGameFromiCloud( string keylist )
	{
		List<object> list = MiniJSON.Json.Deserialize( keylist ) as List<object>;
		if( list == null )
		{
			return;
		}
		if( list.Count > 0 && list[0] is Dictionary<string, object> )
		{
			foreach( KeyValuePair<string, object> kv in (Dictionary<string, object>)list[0] )
			{
				SetInt( kv.Key, System.Convert.ToInt32( kv.Value ) );
			}
		}
		if( list.Count > 1 && list[1] is Dictionary<string, object> )
		{
			foreach( KeyValuePair<string, object> kv in (Dictionary<string, object>)list[1] )
			{
				SetString( kv.Key, kv.Value as string ?? string.Empty );
			}
		}
		Save();
	}
}
