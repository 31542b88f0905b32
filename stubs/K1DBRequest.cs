// Stand-in for the game server: player login, backups, the bulletin and the bonus actions, all
// kept in memory; answers come half a second later, as from a network. What the server holds
// (bulletin, actions) is set by whoever plays its operator.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class K1DBRequest
{
	const float m_fLatency = 0.5f;

	/// <summary>Carries the answers on an object that survives scene loads.</summary>
	class Courier : MonoBehaviour
	{
	}

	static void _Answer( Action<DBResultSet> callback, List<string[]> rows )
	{
		GameObject go = GameObject.Find( "K1DBRequest" );
		if( go == null )
		{
			go = new GameObject( "K1DBRequest" );
			UnityEngine.Object.DontDestroyOnLoad( go );
			go.AddComponent<Courier>();
		}
		go.GetComponent<Courier>().StartCoroutine( _Later( callback, rows ) );
	}

	static IEnumerator _Later( Action<DBResultSet> callback, List<string[]> rows )
	{
		yield return new WaitForSeconds( m_fLatency );
		callback( new DBResultSet( rows ) );
	}

	static bool m_bLoggedIn = false;
	static Dictionary<string, string[]> m_mapBackup = new Dictionary<string, string[]>();
	static List<string[]> m_Bulletin = new List<string[]>();
	static List<string[]> m_Actions = new List<string[]>();

	public static bool IsLoggedInGameCenter
	{
		get { return ( (IGameCenterAndroid)IGameCenter.Instance ).PlayerID.Length > 0; }
	}

	public static bool IsLoggedInK1Server
	{
		get { return m_bLoggedIn; }
	}

	/// <summary>Logs the signed-in player in; his id and name become the unique keys CurrentPlayer and CurrentPlayerName.</summary>
	public static void Login()
	{
		if( !IsLoggedInGameCenter )
		{
			Debug.Log( "K1DBRequest.Login: not signed in" );
			return;
		}
		string sPlayer = ( (IGameCenterAndroid)IGameCenter.Instance ).PlayerID;
		MPlayerPrefab.SetStringUnique( "CurrentPlayer", "GC_" + sPlayer );
		MPlayerPrefab.SetStringUnique( "CurrentPlayerName", sPlayer );
		m_bLoggedIn = true;
	}

	/// <summary>Stores the key list and echoes [name, keylist].</summary>
	public static void BackupSaveData( string name, string keylist, Action<DBResultSet> callback )
	{
		m_mapBackup[name] = new string[] { name, keylist, MPlayerPrefab.GetStringUnique( "CurrentPlayerName", string.Empty ) };
		_Answer( callback, new List<string[]> { new string[] { name, keylist } } );
	}

	/// <summary>Answers [name, keylist, player name], or no row when nothing is stored.</summary>
	public static void BackupLoadData( string name, Action<DBResultSet> callback )
	{
		List<string[]> rows = new List<string[]>();
		if( m_mapBackup.ContainsKey( name ) )
		{
			rows.Add( m_mapBackup[name] );
		}
		_Answer( callback, rows );
	}

	/// <summary>The bulletin the server holds: [message, link] or no row.</summary>
	public static void GetBulletin( Action<DBResultSet> callback )
	{
		_Answer( callback, new List<string[]>( m_Bulletin ) );
	}

	/// <summary>The bonus actions the server holds: rows of [name, value].</summary>
	public static void GetServerAction( Action<DBResultSet> callback )
	{
		_Answer( callback, new List<string[]>( m_Actions ) );
	}

	/// <summary>For the server's operator: the bulletin to hand out (null message for none).</summary>
	public static void SetBulletin( string message, string link )
	{
		m_Bulletin.Clear();
		if( message != null )
		{
			m_Bulletin.Add( new string[] { message, link ?? string.Empty } );
		}
	}

	/// <summary>For the server's operator: a bonus action such as ("Arena_Silver_Bonus", "1.5").</summary>
	public static void SetServerAction( string name, string value )
	{
		m_Actions.RemoveAll( a => a[0] == name );
		m_Actions.Add( new string[] { name, value } );
	}
}
