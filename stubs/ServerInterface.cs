// Stand-in for the device bridge of the phone: package version, locale, operator code, links,
// message boxes and the cloud save, which is kept in a file beside the prefs.
using System;
using System.IO;
using UnityEngine;

public class ServerInterface
{
	/// <summary>The package version; empty when there is no package.</summary>
	public static string Version()
	{
		return string.Empty;
	}

	/// <summary>The machine's locale from LANG in the device form, such as "zh_TW" or "en_US".</summary>
	public static string GetLanguage()
	{
		string lang = Environment.GetEnvironmentVariable( "LANG" ) ?? string.Empty;
		int dot = lang.IndexOfAny( new char[] { '.', '@' } );
		if( dot >= 0 )
		{
			lang = lang.Substring( 0, dot );
		}
		return lang.Length == 0 || lang == "C" || lang == "POSIX" ? "en_US" : lang;
	}

	public static string GetMCC()
	{
		return string.Empty;
	}

	public static void OpenURL( string url )
	{
		Debug.Log( "ServerInterface.OpenURL " + url );
	}

	public static void MessageBox( string title, string text )
	{
		Debug.Log( "MessageBox [" + title + "] " + text );
	}

	static string _File { get { return Path.Combine( Application.persistentDataPath, "cloud-save.txt" ); } }

	public static void iCloudSaveGame( string keylist )
	{
		Directory.CreateDirectory( Application.persistentDataPath );
		File.WriteAllText( _File, keylist );
	}

	public static void iCloudLoadGame()
	{
		if( File.Exists( _File ) )
		{
			MPlayerPrefab.LoadGameFromiCloud( File.ReadAllText( _File ) );
		}
	}
}
