/*
 * Plays sceneGame and sceneResult through the Play helpers and checks what a player would see: the
 * music, sound and scene lines printed to the output, sprite names, points and PlayerPrefs. Round
 * tests begin with StartRound, which waits until the first photos have dropped into place. Result
 * tests skip the round: they call resultCalc.createResult with a chosen score and then load
 * sceneResult.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A round on sceneGame, its pause menu and its result on sceneResult.
public class RoundTests : Play
{
	static int Points { get { return Find<point>( "Point" ).Point; } }

	[Fact]
	public void Round_APairOfOneKindClearsAndScores()
	{
		StartRound();
		Assert.Contains( "music 3NoWay", Output );
		// The first board holds 20 photos, that is ten pairs.
		Assert.Equal( 20, Photos().Count );
		List<photo> pair = PairOfKind();
		ClearPair( pair );
		Run( "wait 0.5" );
		Assert.DoesNotContain( pair[0], Photos() );
		Assert.DoesNotContain( pair[1], Photos() );
		// A plain pair is worth 200 points in total.
		Assert.Equal( 200, Points );
		Assert.Contains( "sound photo_erase", Output );
	}

	[Fact]
	public void Round_ADragOverThreeOfAKindClearsAPairAndKeepsTheThird()
	{
		photo[] chain = null;
		// The deal is random, so a new round is started, up to 50 times, until three photos of one
		// kind touch each other in a line.
		for( int tries = 0; chain == null && tries < 50; tries++ ) {
			StartRound();
			List<photo> ps = Photos();
			chain = ( from a in ps from b in ps from c in ps
				where a != b && b != c && a != c && a.KindNo == b.KindNo && b.KindNo == c.KindNo && Next( a, b ) && Next( b, c )
				select new[] { a, b, c } ).FirstOrDefault();
		}
		Drag( chain );
		Run( "wait 0.5" );
		Assert.Equal( 200, Points );
		Assert.Contains( chain[2], Photos() );
		// The third photo stays on the board, and its sprite name ends in "b", the same suffix the
		// combo test sees on the photo that was tapped last.
		Assert.EndsWith( "b", chain[2].GetComponent<UISprite>().spriteName );
	}

	/// <summary>
	/// Cells count as next to each other if they are at most one column and one row apart, so
	/// diagonal neighbours count too.
	/// </summary>
	static bool Next( photo a, photo b ) { return System.Math.Abs( a.CellX - b.CellX ) <= 1 && System.Math.Abs( a.CellY - b.CellY ) <= 1; }

	[Fact]
	public void Round_AnotherKindStartsANewSelectionAndCombosScoreMore()
	{
		StartRound();
		// Ten pairs of six kinds: one kind has two pairs; the second pair scores 120 each.
		int kind = Photos().GroupBy( p => p.KindNo ).First( g => g.Count() >= 4 ).Key;
		ClearPair( PairOfKind( kind ) );
		ClearPair( PairOfKind( kind ) );
		Run( "wait 0.5" );
		// Traced: the first pair scores 100 + 100 and the combo pair 120 + 120, so 200 + 240 =
		// 440.
		Assert.Equal( 440, Points );
		Assert.Contains( "sound photo_erase_combo", Output );

		List<photo> ps = Photos();
		// The second photo is the first one whose kind differs from ps[0]. Tapping it ends the
		// first selection, so the first photo's sprite goes back to "a" and the new one shows "b".
		photo first = ps[0], other = ps.First( p => p.KindNo != first.KindNo );
		Tap( first );
		Tap( other );
		Assert.EndsWith( "a", first.GetComponent<UISprite>().spriteName );
		Assert.EndsWith( "b", other.GetComponent<UISprite>().spriteName );
	}

	[Fact]
	public void Round_ClearingTheBoardGivesTheBonusTimeAndFromTheFourthClearSixBySix()
	{
		StartRound();
		while( Photos().Count > 2 ) ClearPair( PairOfKind() );
		List<photo> last = PairOfKind();
		int left = TimeShown();
		Tap( last[0] );
		Tap( last[1] );
		// The digits must rise by 4 or 5 seconds, matching the 5 shown by SpriteClearBonusN4.
		Assert.InRange( TimeShown(), left + 4, left + 5 );
		Assert.Equal( "game00_clearbonus_font00_5", Sprite( "SpriteClearBonusN4" ) );
		Assert.Contains( "sound photo_all_erase", Output );
		Settle();
		Assert.Equal( 20, Photos().Count );
		// Clears two to four each deal a new board. After the fourth clear the board is 36 photos
		// in cells 106 wide.
		for( int clear = 2; clear <= 4; clear++ ) ClearBoard();
		Assert.Equal( 36, Photos().Count );
		Assert.Equal( 106f, Board.CellSize.x );
	}

	[Fact]
	public void Round_AFullGaugeStartsTenSecondsOfFeverWithTheFeverPhoto()
	{
		StartRound();
		// Boards are cleared, at most 8 times, until the gauge sprite shows it full.
		for( int i = 0; i < 8 && Sprite( "SpriteFeverGauge" ) != "game00_fevergauge01"; i++ ) ClearBoard();
		Assert.StartsWith( "game00_cl_fever00", Sprite( "SpriteLion" ) );
		Assert.Equal( 2, Photos().Count( p => p.KindNo == 99 ) );

		// The fever pair also clears every photo of the commonest kind, and fever doubles points.
		int common = Photos().Where( p => p.KindNo < 50 ).GroupBy( p => p.KindNo ).OrderByDescending( g => g.Count() ).ThenBy( g => g.Key ).First().Key;
		ClearPair( PairOfKind( 99 ) );
		Assert.DoesNotContain( Photos(), p => p.KindNo == common || p.KindNo == 99 );
		Assert.Contains( "sound fever_use", Output );
		Assert.Contains( Host.Objects, go => go.activeInHierarchy && go.name == "SpriteCellPointNum1"
			&& go.GetComponent<UISprite>().spriteName.StartsWith( "game00_point_font02_" ) );

		// Fever lasts ten seconds. After that the gauge is empty and the lion sprite is back to
		// its normal set.
		Run( "wait 10" );
		Assert.Equal( "game00_fevergauge00", Sprite( "SpriteFeverGauge" ) );
		Assert.StartsWith( "game00_cl_tsujou00", Sprite( "SpriteLion" ) );
	}

	[Fact]
	public void Round_TheRefillDropsPairsAndAfterThreeTheTimePhoto()
	{
		StartRound();
		// Each refill goes the same way. A pair is cleared; 4.5 s later Vibration is on and the
		// board holds 18 photos; 1.5 s after that the drop has brought it back to 20. After the
		// third refill, two time photos (kind 98) are on the board.
		for( int refill = 1; refill <= 3; refill++ ) {
			ClearPair( PairOfKind() );
			Run( "wait 4.5" );
			Assert.True( photo.Vibration );
			Assert.Equal( 18, Photos().Count );
			Run( "wait 1.5" );
			Settle();
			Assert.Equal( 20, Photos().Count );
		}
		Assert.Equal( 2, Photos().Count( p => p.KindNo == 98 ) );
		int left = TimeShown();
		ClearPair( PairOfKind( 98 ) );
		Assert.InRange( TimeShown(), left + 4, left + 5 );
		Assert.Contains( "sound time_plus", Output );
	}

	[Fact]
	public void Round_TimeUpSavesTheResultAndShowsIt()
	{
		StartRound();
		// 51 seconds uses up the round's time. Adding a million points afterwards changes the text
		// sprite from game00_text06 to game00_text05.
		Run( "wait 51" );
		Assert.Equal( "game00_text06", Sprite( "SpriteText" ) );
		Assert.Contains( "music time_limit", Output );
		Find<point>( "Point" ).AddPoint( 1000000 );
		Assert.Equal( "game00_text05", Sprite( "SpriteText" ) );
		Run( "wait 10" );
		Assert.Contains( "sound game_end", Output );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Try" ) );
		Assert.True( SystemGlobals.ResultSetting.Score >= 1000000 );
		// Loading the next scene is timed in real time, so WaitFor runs real-time frames until the
		// scene line is printed.
		WaitFor( "scene sceneResult" );
		Assert.Contains( "scene sceneResult", Output );
	}

	[Fact]
	public void Pause_FreezesTheRoundAndResumesOrExits()
	{
		StartRound();
		Run( "click PauseButton" );
		// Pausing sets timeScale to 0, which is why the time digits do not move during the
		// two-second wait.
		Assert.Equal( 0f, Time.timeScale );
		Assert.True( Shown( "PanelPause" ) );
		Assert.False( Shown( "PauseButton" ) );
		int left = TimeShown();
		Run( "wait 2" );
		Assert.Equal( left, TimeShown() );
		Run( "click ImageButtonCont" );
		Assert.Equal( 1f, Time.timeScale );
		Assert.False( Shown( "PanelPause" ) );
		Run( "wait 2" );
		Assert.True( TimeShown() < left );
		// Leaving from the pause menu loads sceneTop and sets timeScale back to 1.
		Run( "click PauseButton", "click ImageButtonExit" );
		Assert.Contains( "scene sceneTop", Output );
		Assert.Equal( 1f, Time.timeScale );
	}

	/// <summary>
	/// Computes the result and stores it in SystemGlobals, which sceneResult reads when it loads.
	/// </summary>
	void Result( int score )
	{
		resultCalc.createResult( score );
		Start( "sceneResult" );
	}

	[Fact]
	public void Result_APlainRoundCountsUpThenOffersTopAndRetry()
	{
		// A best score of 9,000,000 makes sure 123,456 is not a new best. After 4 s the count-up
		// has finished: N1 shows the units digit 6 and N6 the leading digit 1.
		SystemGlobals.UserBestScore = 9000000;
		Result( 123456 );
		Assert.True( Shown( "Score" ) );
		Assert.False( Shown( "ImageButtonRetry" ) );
		Run( "wait 4" );
		Assert.Equal( "result00_num00_06", Sprite( "SpriteF1ScoreN1" ) );
		Assert.Equal( "result00_num00_01", Sprite( "SpriteF1ScoreN6" ) );
		Assert.True( Shown( "ImageButtonTop" ) );
		Run( "click ImageButtonRetry" );
		Assert.Contains( "scene sceneGame", Output );
	}

	[Fact]
	public void Result_ANewBestShowsG1ThenG2AndATapSkipsTheCountUp()
	{
		// Starting from the default best, 1,000,000 is a new best. A tap 0.6 s in skips the
		// count-up, so the seventh digit already shows 1.
		Result( 1000000 );
		Run( "wait 0.6", "swipe 300 300 300 300", "wait 0.1" );
		Assert.Equal( "result00_num00_01", Sprite( "SpriteF1ScoreN7" ) );
		Assert.True( Shown( "ImageButtonNext" ) );
		Run( "click ImageButtonNext" );
		Assert.True( Shown( "BestScore" ) );
		Assert.Equal( "result00_num01_01", Sprite( "SpriteG2BScoreN7" ) );
		Run( "click ImageButtonTop" );
		Assert.Contains( "scene sceneTop", Output );
	}

	[Fact]
	public void Result_ALevelUpShowsH1H2H3()
	{
		SystemGlobals.UserBestScore = 9000000;
		Result( 1600000 );
		Run( "wait 6" );
		Assert.Equal( "result00_num11_01", Sprite( "SpriteF1AppleNum1" ) );
		Run( "click ImageButtonNext" );
		Assert.True( Shown( "SpriteTextLevelUpNewStory" ) );
		Assert.Equal( "result00_num01_01", Sprite( "SpriteBigAppleN1" ) );
		Assert.Contains( "sound result_levelup", Output );
		Run( "click ImageButtonRead" );
		// sceneBookTop is not in the build, so the Read button can only show the error line it
		// prints.
		Assert.Contains( "error: scene sceneBookTop is not in the build", Output );
	}
}
