/*
 * Checks that the loading page shows one of its two images and stays up until about four seconds
 * have passed.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	[Fact]
	public void MainPageLoadsFourSecondsAfterTheUnload()
	{
		MPlayerPrefab.SetString( "NextLoadingPage", "MainPage" );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS, "LoadingPage" );
		EngineHost.Run( 3.5f );
		Assert.True( Game.Shows( "LoadingPage" ) );
		Assert.Contains( EngineHost.Screen, s => s == "[001]" || s == "[002]" );

		// The page named by NextLoadingPage then opens, and that pref is removed so it is not used
		// twice.
		EngineHost.Run( 1.0f );
		Assert.True( Game.Shows( "MainPage" ) );
		Assert.False( MPlayerPrefab.HasKey( "NextLoadingPage" ) );
	}
}
