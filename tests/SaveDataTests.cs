/*
 * Each test starts from the first-start state the Play base sets up, with no prefs file. It sets
 * SystemGlobals fields, then saves, loads or calls resultCalc.createResult, and checks both the
 * fields in memory and the PlayerPrefs keys behind them.
 */
using UnityEngine;
using Xunit;

// Save data (SystemGlobals through PlayerPrefs) and the result rules of resultCalc that the result screen rests on.
public class SaveDataTests : Play
{
	[Fact]
	public void FirstStartKeepsDefaults_SaveThenLoadRoundTrips_ResetRestores()
	{
		SystemGlobals.UserLevel = 7;
		// Nothing has been saved yet, so loading keeps the 7 held in memory rather than putting a
		// default in its place.
		SystemGlobals.loadUserData();
		Assert.Equal( 7, SystemGlobals.UserLevel );
		Assert.True( SystemGlobals.FirstBoot );
		Assert.Equal( 0.8f, SystemGlobals.UserBgmVolume );

		SystemGlobals.FirstBoot = false;
		SystemGlobals.UserBestScore = 123456;
		SystemGlobals.UserSeVolume = 0.25f;
		SystemGlobals.UserHintDate = "20260101";
		SystemGlobals.saveUserData();
		SystemGlobals.UserLevel = 1;
		SystemGlobals.UserBestScore = 0;
		SystemGlobals.loadUserData();
		Assert.False( SystemGlobals.FirstBoot );
		Assert.Equal( 7, SystemGlobals.UserLevel );
		Assert.Equal( 123456, SystemGlobals.UserBestScore );
		Assert.Equal( 0.25f, SystemGlobals.UserSeVolume );
		Assert.Equal( "20260101", SystemGlobals.UserHintDate );

		SystemGlobals.resetUserData();
		Assert.Equal( 1, PlayerPrefs.GetInt( "FirstBoot" ) );
		// Resetting writes the defaults back to PlayerPrefs: FirstBoot 1, Level 0 and an empty
		// HintDate.
		Assert.Equal( 0, PlayerPrefs.GetInt( "Level" ) );
		Assert.Equal( string.Empty, PlayerPrefs.GetString( "HintDate" ) );
	}

	[Fact]
	public void SaveFileSurvivesARestart()
	{
		string file = System.IO.Path.GetTempFileName();
		Host.SetPrefsFile( file );
		SystemGlobals.UserLevel = 4;
		SystemGlobals.saveUserData();
		SystemGlobals.UserLevel = 0;
		// Setting the same file again reads it from disk, as a restart would.
		Host.SetPrefsFile( file );
		SystemGlobals.loadUserData();
		Assert.Equal( 4, SystemGlobals.UserLevel );
		System.IO.File.Delete( file );
	}

	[Fact]
	public void BookReadBitsTryClampAndPageCount()
	{
		SystemGlobals.SetBookRead( 3 );
		SystemGlobals.SetBookRead( 31 );
		Assert.True( SystemGlobals.GetBookRead( 3 ) );
		Assert.True( SystemGlobals.GetBookRead( 31 ) );
		Assert.False( SystemGlobals.GetBookRead( 4 ) );
		// Book bits 3 and 31 give 1<<3 = 8 and 1<<31 = int.MinValue.
		Assert.Equal( 8 | int.MinValue, PlayerPrefs.GetInt( "BookRead" ) );

		SystemGlobals.UserTry = 10000;
		// Try stops at 9999.
		Assert.Equal( 9999, SystemGlobals.UserTry );

		SystemGlobals.UserLevel = 12;
		// Level 12 gives 10 pages, and the epilogue adds one more.
		Assert.Equal( 10, SystemGlobals.BookPageCount );
		SystemGlobals.UserEpilogue = true;
		Assert.Equal( 11, SystemGlobals.BookPageCount );
	}

	[Fact]
	public void ResultCarriesScoreAcrossLevelsWithBonusAndBest()
	{
		SystemGlobals.UserLevel = 5;
		SystemGlobals.UserLevelScore = 7000000;
		SystemGlobals.UserBestScore = 1000000;
		resultCalc.createResult( 2000000 );
		resultSetting r = SystemGlobals.ResultSetting;

		// Bonus 5 %; 7.0M + 2.0M + 0.1M = 9.1M passes level 5's 9.0M: level 6 with 0.1M of 9.5M.
		Assert.Equal( 100000, r.Bonus );
		Assert.Equal( 5, r.BonusPercent );
		Assert.Equal( 5, r.LevelFrom );
		// 7.0M of level 5's 9.0M is 77.7 %, shown truncated as 77. On level 6, 0.1M of 9.5M is
		// about 1.05 %, shown as 1.
		Assert.Equal( 77, r.LevelFromPercent );
		Assert.Equal( 6, r.LevelTo );
		Assert.Equal( 1, r.LevelToPercent );
		Assert.True( r.LevelUped );
		Assert.Equal( 100000, SystemGlobals.UserLevelScore );
		// The book page moves to 5 when the level rises to 6.
		Assert.Equal( 5, SystemGlobals.BookCurrentPage );
		Assert.True( SystemGlobals.UserNewBook );
		Assert.True( r.BestScored );
		Assert.Equal( 2100000, SystemGlobals.UserBestScore );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Try" ) );
		Assert.False( r.EpilogueGetted );
	}

	[Fact]
	public void ResultRisesSeveralLevelsAndStopsAtTwenty()
	{
		resultCalc.createResult( 20000000 );
		// From the reset level, 20M climbs four levels and leaves 2.7M toward the next one, while
		// the book page stays at 0.
		Assert.Equal( 4, SystemGlobals.UserLevel );
		Assert.Equal( 2700000, SystemGlobals.UserLevelScore );
		Assert.Equal( 0, SystemGlobals.BookCurrentPage );

		SystemGlobals.UserLevel = 19;
		resultCalc.createResult( 50000000 );
		// Level 20 is the top: LevelTo stops there, and both the percent and the score carried
		// over are 0.
		Assert.Equal( 20, SystemGlobals.ResultSetting.LevelTo );
		Assert.Equal( 0, SystemGlobals.ResultSetting.LevelToPercent );
		Assert.Equal( 0, SystemGlobals.UserLevelScore );
	}

	[Fact]
	public void EpilogueComesAtLevelTenWithHalfAMillionOnce()
	{
		SystemGlobals.UserLevel = 10;
		SystemGlobals.UserBestScore = 99999999;
		// A best of 99,999,999 means none of these scores is a new best. 499,999 is one point
		// short of the half million the epilogue needs.
		resultCalc.createResult( 499999 );
		Assert.False( SystemGlobals.ResultSetting.EpilogueGetted );
		Assert.False( SystemGlobals.ResultSetting.BestScored );

		resultCalc.createResult( 500000 );
		Assert.True( SystemGlobals.ResultSetting.EpilogueGetted );
		Assert.True( SystemGlobals.UserEpilogue );

		// Once the epilogue has been won, a later qualifying score does not award it again.
		resultCalc.createResult( 600000 );
		Assert.False( SystemGlobals.ResultSetting.EpilogueGetted );
	}

	[Fact]
	public void ForcedHalfMillionScoresOnceOnly()
	{
		// The forced flag turns the next score into exactly 500,000. The flag is then used up, so
		// the following round keeps its real score of 10.
		SystemGlobals.forceScore500k = true;
		resultCalc.createResult( 10 );
		Assert.Equal( 500000, SystemGlobals.ResultSetting.Score );
		resultCalc.createResult( 10 );
		Assert.Equal( 10, SystemGlobals.ResultSetting.Score );
	}
}
