// The engine host: loads the scenes, runs frames of 1/30 s and takes typed commands, one a line:
//   wait SECONDS | tap X Y | hold X Y SECONDS | drag X1 Y1 X2 Y2 | key F12 | screen
// Points are in the 1024 x 768 layout, y downward. At the end of input the prefs are saved.
// Options: --operator NAME (IS, EU, ...), --cheat, --prefs DIR, --scene NAME (the first scene),
// --version-url URL (the online version file), and for the game server's operator:
// --bulletin TEXT, --bulletin-link URL, --server-action NAME=RATE.
using System;
using UnityEngine;

public static class Program
{
	public static int Main( string[] args )
	{
		string sScene = "LogoPage";
		string sVersionUrl = string.Empty;
		string sBulletin = null, sLink = null;
		for( int i = 0; i < args.Length; i++ )
		{
			string value = i + 1 < args.Length ? args[i + 1] : string.Empty;
			switch( args[i] )
			{
				case "--operator": CommonData.Operator = (CommonData.OPERATOR)Enum.Parse( typeof( CommonData.OPERATOR ), "OPERATOR_" + value ); i++; break;
				case "--cheat": CommonData.UseCheatCode = true; break;
				case "--prefs": EngineHost.SetPersistentDataPath( value ); i++; break;
				case "--scene": sScene = value; i++; break;
				case "--version-url": sVersionUrl = value; i++; break;
				case "--bulletin": sBulletin = value; i++; break;
				case "--bulletin-link": sLink = value; i++; break;
				case "--server-action": K1DBRequest.SetServerAction( value.Split( '=' )[0], value.Split( '=' )[1] ); i++; break;
				default: Console.Error.WriteLine( "unknown option " + args[i] ); return 2;
			}
		}
		K1DBRequest.SetBulletin( sBulletin, sLink );
		bool bReady = CommonData.ReadyToUse;
		CommonData.URLAndroidOnlineVersion = sVersionUrl;

		EngineHost.SceneBuilder = name =>
		{
			bool bKnown = Scenes.Build( name );
			if( name != "empty" )
			{
				Console.WriteLine( bKnown ? "== scene " + name + " ==" : "== scene " + name + " is outside this program: left empty ==" );
			}
			return bKnown;
		};
		EngineHost.LoadFirstScene( sScene );
		EngineHost.Frame();

		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			string[] w = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if( w.Length == 0 || w[0].StartsWith( "#" ) )
			{
				continue;
			}
			Console.WriteLine( "> " + line.Trim() );
			switch( w[0] )
			{
				case "wait":
					EngineHost.Run( _F( w[1] ) );
					break;
				case "tap":
					EngineHost.Tap( _F( w[1] ), _F( w[2] ) );
					break;
				case "hold":
					EngineHost.Press( _F( w[1] ), _F( w[2] ) );
					EngineHost.Run( _F( w[3] ) );
					EngineHost.Release();
					EngineHost.Frame();
					break;
				case "drag":
					EngineHost.Press( _F( w[1] ), _F( w[2] ) );
					EngineHost.Frame();
					for( int i = 1; i <= 10; i++ )
					{
						EngineHost.MoveTo( _F( w[1] ) + ( _F( w[3] ) - _F( w[1] ) ) * i / 10, _F( w[2] ) + ( _F( w[4] ) - _F( w[2] ) ) * i / 10 );
						EngineHost.Frame();
					}
					EngineHost.Release();
					EngineHost.Frame();
					break;
				case "key":
					EngineHost.KeyUp( (KeyCode)Enum.Parse( typeof( KeyCode ), w[1] ) );
					EngineHost.Frame();
					break;
				case "screen":
					Console.WriteLine( "[screen] " + string.Join( " | ", EngineHost.Screen ).Replace( "\n", " / " ) );
					break;
				default:
					Console.WriteLine( "unknown command " + w[0] );
					break;
			}
		}
		EngineHost.Quit();
		return 0;
	}

	static float _F( string s )
	{
		return float.Parse( s, System.Globalization.CultureInfo.InvariantCulture );
	}
}
