using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>A fresh engine for each test: no objects, empty prefs in a folder of its own.</summary>
public abstract class GameTest
{
	protected readonly string m_sPrefsDir = Path.Combine( Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString( "N" ) );

	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.RethrowExceptions = true;
		EngineHost.SetScreenSize( 1024, 768 );
		EngineHost.SetPersistentDataPath( m_sPrefsDir );
		EngineHost.SceneBuilder = null;
	}
}

/// <summary>CommonData loads its tables once a process; this makes the next ReadyToUse load them anew.</summary>
public static class Data
{
	public static void Reload( CommonData.OPERATOR op )
	{
		CommonData.Operator = op;
		typeof( CommonData ).GetField( "m_bReady", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic ).SetValue( null, false );
		typeof( CommonData ).GetField( "m_sVersionInfo", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic ).SetValue( null, string.Empty );
		Assert.True( CommonData.ReadyToUse );
	}
}

/// <summary>Starts the game the way the host does, as a fresh process would.</summary>
public static class Game
{
	public static void Launch( CommonData.OPERATOR op, string scene = "LogoPage", string lang = "en_US.UTF-8" )
	{
		System.Environment.SetEnvironmentVariable( "LANG", lang );
		CommonData.UseMADS = CommonData.UseTapjoy = CommonData.UseDynamicIAPDisplay = CommonData.Arena02 = false;
		CommonData.CheckUpdate = CommonData.UseServerBonusAction = CommonData.UseCheatCode = false;
		CommonData.UseTapjoyAD = true;
		Data.Reload( op );
		CommonData.URLAndroidOnlineVersion = string.Empty;
		K1DBRequest.SetBulletin( null, null );
		foreach( string flag in new string[] { "m_bFirst", "m_bFirstAuth" } )
		{
			typeof( LogoPage ).GetField( flag, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic ).SetValue( null, true );
		}
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LoadFirstScene( scene );
	}

	/// <summary>The scene loaded last, by the object its page script sits on.</summary>
	public static bool Shows( string page )
	{
		return GameObject.Find( page ) != null;
	}
}
