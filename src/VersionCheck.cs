using System;
using UnityEngine;

/// <summary>
/// Reads the online version (first line of the file at CommonData.URLAndroidOnlineVersion, an
/// optional download link on the second) and offers the update when it is newer than this build.
/// The caller is always called back, at once, with whether an update was offered.
/// </summary>
public class VersionCheck
{
	public delegate void OnChecked( bool bNewer );

	static VersionCheck m_Instance = new VersionCheck();
	string m_sLink = string.Empty;

	public static VersionCheck Instance
	{
		get { return m_Instance; }
	}

	public void CheckVersion( OnChecked callback )
	{
		bool bNewer = false;
		if( CommonData.CheckUpdate && CommonData.URLAndroidOnlineVersion.Length > 0 )
		{
			WWW www = new WWW( CommonData.URLAndroidOnlineVersion );
			if( string.IsNullOrEmpty( www.error ) )
			{
				string[] lines = www.text.Replace( "\r", string.Empty ).Split( '\n' );
				bNewer = _Compare( lines[0].Trim(), _BuildVersion() ) > 0;
				m_sLink = lines.Length > 1 && lines[1].Trim().Length > 0 ? lines[1].Trim() : CommonData.URLAndroidOnlineVersion;
			}
			else
			{
				Debug.Log( "Version check failed: " + www.error );
			}
		}
		if( bNewer )
		{
			CUICheckDialog.Popup( CommonData.UIContent( 205005 ), CommonData.UIContent( 205006 ),
				CommonData.UIContent( 205007 ), CommonData.UIContent( 205008 ), _OnClickUpdate );
		}
		callback( bNewer );
	}

	void _OnClickUpdate( bool result )
	{
		if( result )
		{
			ServerInterface.OpenURL( m_sLink );
		}
	}

	/// <summary>The version the build shows in CommonData.VersionInfo ("... Version 1.0.0 ...").</summary>
	static string _BuildVersion()
	{
		string sInfo = CommonData.VersionInfo;
		int iStart = sInfo.IndexOf( "Version " ) + "Version ".Length;
		int iEnd = sInfo.IndexOf( ' ', iStart );
		return sInfo.Substring( iStart, iEnd - iStart );
	}

	/// <summary>Compares dotted versions part by part as numbers.</summary>
	static int _Compare( string a, string b )
	{
		string[] pa = a.Split( '.' );
		string[] pb = b.Split( '.' );
		for( int i = 0; i < Math.Max( pa.Length, pb.Length ); i++ )
		{
			int ia = 0, ib = 0;
			if( i < pa.Length )
			{
				int.TryParse( pa[i], out ia );
			}
			if( i < pb.Length )
			{
				int.TryParse( pb[i], out ib );
			}
			if( ia != ib )
			{
				return ia.CompareTo( ib );
			}
		}
		return 0;
	}
}
