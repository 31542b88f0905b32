/*
 * Opens the main page at a chosen player level. It checks station focus by dragging, arena locks
 * that follow the condition table, and the message shown when a locked arena is tapped. Stations
 * are reached by dragging left from the opening station. Lock state is read from a particle
 * material's texture scale.
 */
using UnityEngine;
using Xunit;

public class MainPageTests : GameTest
{
	static void _Open( int iLevel )
	{
		MPlayerPrefab.SetInt( "PC_Lv", iLevel );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS, "MainPage" );
	}

	/// <summary>From the opening station 1, a drag of 100 per station to the left.</summary>
	static void _Focus( int iStation )
	{
		EngineHost.Press( 700, 280 );
		EngineHost.Frame();
		// For station 4 the pointer moves to 700 - 300 - 10 = 390, a drag of 310 pixels.
		EngineHost.MoveTo( 700 - 100 * ( iStation - 1 ) - 10, 280 );
		EngineHost.Frame();
		EngineHost.Release();
		EngineHost.Frame();
	}

	static bool _Locked( string station )
	{
		// A station counts as locked when the main texture scale of its third material is exactly
		// (1, 1).
		return GameObject.Find( station ).GetComponent<ParticleRenderer>().materials[2].GetTextureScale( "_MainTex" ) == Vector2.one;
	}

	[Fact]
	public void ContinueGoesToTheFightThroughTheLoadingPage()
	{
		_Open( 1 );
		EngineHost.Run( 1.0f );
		Assert.Contains( CommonData.UIContent( 8002 ), EngineHost.Screen );
		_Focus( 4 );
		Assert.Contains( CommonData.UIContent( 8005 ), EngineHost.Screen );
		// MainPageIndexH stores the station in focus.
		Assert.Equal( 4, MPlayerPrefab.GetInt( "MainPageIndexH", 0 ) );

		EngineHost.Tap( 512, 280 );
		EngineHost.Frame();
		Assert.True( Game.Shows( "LoadingPage" ) );
		Assert.Equal( "Fighting_01", MPlayerPrefab.GetString( "NextLoadingPage", string.Empty ) );
		// Selected_Continue records that the fight was entered through Continue.
		Assert.Equal( 1, MPlayerPrefab.GetInt( "Selected_Continue", 0 ) );
	}

	[Theory]
	[InlineData( 1, true, true )]
	[InlineData( 5, false, true )]
	[InlineData( 15, false, false )]
	public void ArenasOpenAtTheLevelsOfTheConditionTable( int iLevel, bool bArena1Locked, bool bArena2Locked )
	{
		// Level 1 locks both arenas, 5 opens the first and 15 opens both. Continue is never
		// locked, and ComingSoon always is.
		_Open( iLevel );
		EngineHost.Frame();
		Assert.Equal( bArena1Locked, _Locked( "2.2_ArenaPage_01" ) );
		Assert.Equal( bArena2Locked, _Locked( "2.3_ArenaPage_02" ) );
		Assert.False( _Locked( "2.5_Continue" ) );
		Assert.True( _Locked( "2.4_ComingSoon" ) );
	}

	[Theory]
	[InlineData( 1, 1, true, 100004 )]
	[InlineData( 10, 2, true, 100005 )]
	[InlineData( 30, 2, false, 100003 )]
	public void LockedArenasTellWhy( int iLevel, int iStation, bool bArena02, int iMessage )
	{
		_Open( iLevel );
		// Launch resets Arena02 to false, so it is set afterwards to take effect on the open page.
		CommonData.Arena02 = bArena02;
		EngineHost.Run( 1.0f );
		_Focus( iStation );
		EngineHost.Tap( 512, 280 );
		Assert.Contains( "SystemMsg " + iMessage + ": " + CommonData.UIContent( iMessage ), EngineHost.Log );
	}
}
