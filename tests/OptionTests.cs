/*
 * Opens the options page as a logged-in player and tests saving and loading a cloud backup, a save
 * echo that does not match, loading with nothing saved, and the sound and music switches. The x
 * positions 290 and 510 pick the first and second buttons of the three-button backup dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
	/// <summary>
	/// CurrentPlayer names the player whose backup is saved and loaded.
	/// </summary>
	static void _Open( string sPlayer )
	{
		( (IGameCenterAndroid)IGameCenter.Instance ).StartAuthorize();
		K1DBRequest.Login();
		MPlayerPrefab.SetStringUnique( "CurrentPlayer", sPlayer );
		Game.Launch( CommonData.OPERATOR.OPERATOR_IS, "OptionPage" );
		EngineHost.Run( 0.5f );
	}

	/// <summary>The Backup row, then the first, second or third button of the backup dialog.</summary>
	static void _Backup( float fButtonX )
	{
		// The Backup row is at y 500. The dialog's title (UIContent 12031) must show before a
		// button is tapped.
		EngineHost.Tap( 512, 500 );
		EngineHost.Frame();
		Assert.Contains( CommonData.UIContent( 12031 ), EngineHost.Screen );
		EngineHost.Tap( fButtonX, 520 );
		EngineHost.Frame();
	}

	static bool _Shows( int iUIContentID )
	{
		return EngineHost.Screen.Contains( CommonData.UIContent( iUIContentID ) );
	}

	[Fact]
	public void ABackupSavedAndLoadedRestoresTheLevel()
	{
		MPlayerPrefab.SetInt( "PC_Lv", 12 );
		_Open( "saver" );
		// The first button saves, and the confirmation that follows is accepted with the tap at
		// 400.
		_Backup( 290 );
		EngineHost.Tap( 400, 520 );
		EngineHost.Frame();
		// Message 12046 shows while the save is in progress, and 12035 shows 0.6 seconds later
		// once it is done. A save records BackupTime and sets SaveReward_1.
		Assert.True( _Shows( 12046 ) );
		EngineHost.Run( 0.6f );
		Assert.True( _Shows( 12035 ) );
		Assert.True( MPlayerPrefab.HasKey( "BackupTime" ) );
		Assert.Equal( 1, MPlayerPrefab.GetIntUnique( "SaveReward_1", 0 ) );
		EngineHost.Tap( 512, 520 );

		// The level is lowered to 3 before loading. The dialog shows the saved "Lv: 12", and
		// accepting it restores 12.
		MPlayerPrefab.SetInt( "PC_Lv", 3 );
		_Backup( 510 );
		EngineHost.Run( 0.6f );
		Assert.Contains( EngineHost.Screen, s => s.Contains( "Lv: 12" ) );
		EngineHost.Tap( 400, 520 );
		Assert.Equal( 12, MPlayerPrefab.GetInt( "PC_Lv", 0 ) );
	}

	[Fact]
	public void AnEchoThatDoesNotMatchIsAFailedSave()
	{
		_Open( "echo" );
		MPlayerPrefab.Save();
		// This response echoes a key list different from the one Save stored. That gives the
		// failed-save message 12037, keeps BackupTime and grants no reward.
		GameObject.Find( "Main Script" ).GetComponent<OptionUI>().SendMessage( "_SaveDataResponse",
			new DBResultSet( new List<string[]> { new string[] { "echo", "[{\"PC_Lv\":99},{}]" } } ) );
		EngineHost.Frame();
		Assert.True( _Shows( 12037 ) );
		Assert.True( MPlayerPrefab.HasKey( "BackupTime" ) );
		Assert.False( MPlayerPrefab.HasKeyUnique( "SaveReward_1" ) );
	}

	[Fact]
	public void LoadingWithNothingSavedSaysSo()
	{
		_Open( "nobody" );
		_Backup( 510 );
		EngineHost.Run( 0.6f );
		// With no backup stored for this player, loading shows message 12039.
		Assert.True( _Shows( 12039 ) );
	}

	[Fact]
	public void SoundAndMusicRowsFollowTheirSwitches()
	{
		_Open( "listener" );
		// The rows show 12002 and 12004 while on and 12003 and 12005 while off. Tapping at 340
		// switches sound and tapping at 420 switches music.
		Assert.True( _Shows( 12002 ) && _Shows( 12004 ) );
		EngineHost.Tap( 512, 340 );
		EngineHost.Tap( 512, 420 );
		EngineHost.Frame();
		Assert.True( _Shows( 12003 ) && _Shows( 12005 ) );
		Assert.False( PlaySound.IsSoundEnabled || PlaySound.IsMusicEnabled );
		EngineHost.Tap( 512, 340 );
		EngineHost.Frame();
		Assert.True( _Shows( 12002 ) && _Shows( 12005 ) );
	}
}
