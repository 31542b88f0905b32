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
