/*
 * Drives the game from launch through the intro stories to the title, with EngineHost moving
 * simulated time forward and tapping. Each test checks the screen text, the log and the prefs.
 * With no FirstTime pref, the story boards play, and with FirstTime set to Done, the game goes
 * straight to the title. The bulletin and the version check run on top of the title.
 */
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
	[Fact]
	public void FirstLaunchPlaysTheIntroAndGoesToTheFirstFight()
	{
		// The environment language zh_TW.UTF-8 chooses TW as the current language.
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS, lang: "zh_TW.UTF-8" );
		Assert.Equal( "TW", MutiLanguage.GetCurLanguage() );
		EngineHost.Run( 1.0f );
		Assert.Contains( "[12+]", EngineHost.Screen );

		EngineHost.Run( 3.5f );
		Assert.Contains( "[story_1_sub01_cht]", EngineHost.Screen );
		// A tap moves on to the next story, which shows 1.5 seconds later.
		EngineHost.Tap( 500, 400 );
		EngineHost.Run( 1.5f );
		Assert.Contains( "[story_2_sub01_cht]", EngineHost.Screen );
		EngineHost.Run( 22.0f );
		// Once the last story has run out, the title text (UIContent 20000) is shown.
		Assert.Contains( CommonData.UIContent( 20000 ), EngineHost.Screen );

		// A tap on the title opens the loading page aimed at the first fight and marks the first
		// launch as done.
		EngineHost.Tap( 500, 300 );
		EngineHost.Run( 1.5f );
		Assert.True( Game.Shows( "LoadingPage" ) );
		Assert.Equal( "Fighting_01", MPlayerPrefab.GetString( "NextLoadingPage", string.Empty ) );
		Assert.Equal( "Done", MPlayerPrefab.GetString( "FirstTime", string.Empty ) );
	}

	[Fact]
	public void EuEnglishStoriesShowTheirOwnSubtitle()
	{
		Game.Launch( CommonData.OPERATOR.OPERATOR_EU );
		EngineHost.Run( 4.5f );
		foreach( string story in new string[] { "1", "2", "3" } )
		{
			Assert.Contains( "[story_" + story + "_sub01_EU]", EngineHost.Screen );
			EngineHost.Tap( 500, 400 );
			EngineHost.Run( 1.5f );
		}
	}

	[Fact]
	public void SecondLaunchGoesStraightToTheTitle()
	{
		MPlayerPrefab.SetString( "FirstTime", "Done" );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS );
		EngineHost.Run( 4.5f );
		Assert.Contains( CommonData.UIContent( 20000 ), EngineHost.Screen );
		Assert.DoesNotContain( EngineHost.Log, line => line.StartsWith( "Story board" ) );
	}

	[Fact]
	public void BulletinOpensItsLinkOrJustCloses()
	{
		MPlayerPrefab.SetString( "FirstTime", "Done" );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS );
		// Launch clears the bulletin, so it is set afterwards for the title to pick up.
		K1DBRequest.SetBulletin( "Double silver this week", "http://news.local/week" );
		EngineHost.Run( 5.0f );
		Assert.Contains( "Double silver this week", EngineHost.Screen );
		// The bulletin's button opens its link, which is logged through ServerInterface.OpenURL.
		EngineHost.Tap( 512, 419 );
		Assert.Contains( "ServerInterface.OpenURL http://news.local/week", EngineHost.Log );

		K1DBRequest.SetBulletin( "Servers rest at noon", null );
		// News shows the bulletin again. With no link there is only the close button (UIContent
		// 205002), and after closing, the log still holds a single OpenURL line.
		CBulltinSystem.Instance.News();
		EngineHost.Run( 0.6f );
		Assert.Contains( "<" + CommonData.UIContent( 205002 ) + ">", EngineHost.Screen );
		EngineHost.Tap( 512, 520 );
		EngineHost.Frame();
		Assert.DoesNotContain( "Servers rest at noon", EngineHost.Screen );
		Assert.Single( EngineHost.Log.FindAll( line => line.StartsWith( "ServerInterface.OpenURL" ) ) );
	}

	[Fact]
	public void UpdateIsOfferedOnlyForANewerVersion()
	{
		string file = System.IO.Path.Combine( m_sPrefsDir, "version.txt" );
		System.IO.Directory.CreateDirectory( m_sPrefsDir );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS );
		// The URL is set after Launch, because Launch empties it.
		CommonData.URLAndroidOnlineVersion = "file://" + file;
		foreach( string version in new string[] { "0.9.9", "1.0.10" } )
		{
			System.IO.File.WriteAllText( file, version );
			bool offered = false;
			VersionCheck.Instance.CheckVersion( b => offered = b );
			EngineHost.Frame();
			// Only 1.0.10 counts as newer. The callback's answer and the update prompt (UIContent
			// 205006) must agree for each version.
			Assert.Equal( version == "1.0.10", offered );
			Assert.Equal( offered, EngineHost.Screen.Contains( CommonData.UIContent( 205006 ) ) );
		}
	}
}
