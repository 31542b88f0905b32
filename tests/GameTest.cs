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
