/*
 * Tests the data layer: loading tables for an operator, text lookup in the current language, row
 * parsing, language fallback and cycling per operator, and the key list that MPlayerPrefab saves
 * and restores. CommonData.Operator is static, so each test that changes it sets it back to
 * OPERATOR_IS before it returns.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void ReadyToUseLoadsTheOperatorsTablesAndAnswersInTheCurrentLanguage()
	{
		// Reload makes the tables load again for this operator. No log line from that load may
		// contain "Failed".
		Data.Reload( CommonData.OPERATOR.OPERATOR_IS );

		Assert.DoesNotContain( EngineHost.Log, line => line.Contains( "Failed" ) );
		Assert.Equal( "Language: English", CommonData.UIContent( 12001 ) );
		MutiLanguage.SetCurLanguage( "TW" );
		Assert.Equal( "語言：繁體中文", CommonData.UIContent( 12001 ) );
		// An ID with no entry comes back as the ID between asterisks instead of null.
		Assert.Equal( "*424242*", CommonData.UIContent( 424242 ) );
		Assert.Equal( 5, CommonData.m_pArenaConditionTable.m_mapArenaCondition[1][1].m_iLevel );
		Assert.Contains( "Global Version 1.0.0", CommonData.VersionInfo );
		// VersionInfo ends with the server language followed by "( 0 )".
		Assert.EndsWith( ServerInterface.GetLanguage() + "( 0 )", CommonData.VersionInfo );
	}

	[Fact]
	public void AMalformedRowFailsTheLoad()
	{
		CUIContentTable table = new CUIContentTable();
		// A row must have exactly as many tab-separated fields as the header and a numeric ID. An
		// extra field, a missing field or a non-numeric ID makes ParseText return false.
		Assert.True( table.ParseText( "ID\tText\n1\tOne\n" ) );
		Assert.False( table.ParseText( "ID\tText\n2\tTwo\tThree\n" ) );
		Assert.False( table.ParseText( "ID\tText\ntwo\tTwo\n" ) );
		Assert.False( new CArenaConditionTable().ParseText( "Arena\tStep\tLevel\n1\t1\n" ) );
	}

	[Fact]
	public void DisallowedLanguagesFallBackToTheOperatorsOwn()
	{
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_IS;
		// Under OPERATOR_IS, KR is not allowed and falls back to ENG, while CN is kept. Under
		// OPERATOR_KR, TW falls back to KR.
		Assert.Equal( "ENG", CommonData.CheckAllowLang( "KR" ) );
		Assert.Equal( "CN", CommonData.CheckAllowLang( "CN" ) );
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_KR;
		Assert.Equal( "KR", CommonData.CheckAllowLang( "TW" ) );
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_IS;
	}

	/// <summary>
	/// Takes four steps through the languages, forward or back. With three allowed languages, the
	/// fourth step shows the wrap back to the first.
	/// </summary>
	static List<string> _Cycle( bool bBack )
	{
		List<string> seen = new List<string>();
		for( int i = 0; i < 4; i++ )
		{
			MutiLanguage.SetNextLanguage( bBack );
			seen.Add( MutiLanguage.GetCurLanguage() );
		}
		return seen;
	}

	[Fact]
	public void NextLanguageCyclesThroughTheAllowedOnes()
	{
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_IS;
		Assert.Equal( new List<string> { "TW", "CN", "ENG", "TW" }, _Cycle( false ) );
		MutiLanguage.SetCurLanguage( "ENG" );
		Assert.Equal( new List<string> { "CN", "TW", "ENG", "CN" }, _Cycle( true ) );
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_EU;
		MutiLanguage.SetCurLanguage( "ENG" );
		Assert.Equal( new List<string> { "DE", "FR", "ENG", "DE" }, _Cycle( false ) );
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_IS;
	}

	[Fact]
	public void KeyListIsWhatTheLastSaveStoredAndRestores()
	{
		// CurrentPlayer is stored as a unique key and is left out of the saved key list, which
		// holds only PC_Lv and BackupTime in the order they were set.
		MPlayerPrefab.SetInt( "PC_Lv", 7 );
		MPlayerPrefab.SetString( "BackupTime", "today" );
		MPlayerPrefab.SetStringUnique( "CurrentPlayer", "me" );
		MPlayerPrefab.Save();
		string keylist = MPlayerPrefab.GetKeyList();
		Assert.Equal( "[{\"PC_Lv\":7},{\"BackupTime\":\"today\"}]", keylist );

		// Setting a value changes what GetInt returns but not the key list, which stays as the
		// last Save left it.
		MPlayerPrefab.SetInt( "PC_Lv", 9 );
		Assert.Equal( 9, MPlayerPrefab.GetInt( "PC_Lv", 0 ) );
		Assert.Equal( keylist, MPlayerPrefab.GetKeyList() );

		// After DeleteAll, loading the saved list brings back both values and the same list.
		MPlayerPrefab.DeleteAll();
		MPlayerPrefab.LoadGameFromiCloud( keylist );
		Assert.Equal( 7, MPlayerPrefab.GetInt( "PC_Lv", 0 ) );
		Assert.Equal( "today", MPlayerPrefab.GetString( "BackupTime", string.Empty ) );
		Assert.Equal( keylist, MPlayerPrefab.GetKeyList() );
	}
}
