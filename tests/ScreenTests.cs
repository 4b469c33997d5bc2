/*
 * Each test starts a scene through the Play base class, drives it with text commands such as
 * click, swipe, wait, slide, key and pick, and then checks the scene objects, the saved
 * PlayerPrefs and the Output log. Output keeps growing across Start calls within one test, so some
 * checks count matches instead of just finding one. Saved settings and the SystemGlobals fields
 * carry state from one Start to the next, so the order of steps inside a test matters. Together
 * the tests cover the boot, prologue, welcome, title, help, settings, support, debug menu, sound
 * and screen-fit behaviour.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The screens around a round, played through the example's commands.
public class ScreenTests : Play
{
	[Fact]
	public void Start_FitsTheLogoThenGoesToPrologueFirstAndTitleLater()
	{
		Host.SetScreen( 640, 1136 );
		Start( "sceneBoot" );
		// On a 640x1136 screen the boot logo is scaled by 960/1136 (about 0.845) on y, to four
		// decimal places.
		Assert.Equal( 960f / 1136f, GameObject.Find( "bootlogo" ).transform.localScale.y, 4 );
		WaitFor( "scene scenePrologue" );
		Assert.Contains( "scene scenePrologue", Output );

		// The flag is saved as false and then set back to true in memory. Reaching sceneTop, with
		// FirstBoot reading false afterwards, shows that boot reads the saved value rather than
		// the in-memory one.
		SystemGlobals.FirstBoot = false;
		SystemGlobals.saveUserData();
		SystemGlobals.FirstBoot = true;
		Start( "sceneBoot" );
		WaitFor( "scene sceneTop" );
		Assert.False( SystemGlobals.FirstBoot );
		Assert.Contains( "scene sceneTop", Output );
	}

	[Fact]
	public void Prologue_TurnsPagesByButtonsAndSwipes()
	{
		Start( "scenePrologue" );
		Assert.Contains( "music Appli_0227", Output );
		Assert.False( Shown( "ImageButtonBack" ) );
		Run( "click ImageButtonNext" );
		Assert.Equal( "book_prlg_pic02", Sprite( "SpritePic" ) );
		Assert.Equal( "book_prlg_text02a", Sprite( "SpriteText" ) );
		// After one Next, SpritePicF holds the old picture 01 while SpritePic shows 02. The wait
		// of 0.6 seconds lets the old picture fade to 0 and the new text fade in to 1.
		Assert.Equal( "book_prlg_pic01", Sprite( "SpritePicF" ) );
		Run( "wait 0.6" );
		Assert.Equal( 0f, Find<UISprite>( "SpritePicF" ).alpha );
		Assert.Equal( 1f, Find<UISprite>( "SpriteText" ).alpha );

		// A 30 px leftward swipe turns forward, but the following 20 px rightward swipe does not
		// turn back. A 100 px rightward swipe does turn back, and then Back returns to the first
		// page, where the Back button is hidden.
		Run( "swipe 400 500 370 500" );
		Assert.Equal( "book_prlg_pic03", Sprite( "SpritePic" ) );
		Run( "swipe 400 500 420 500" );
		Assert.Equal( "book_prlg_text03a", Sprite( "SpriteText" ) );
		Run( "swipe 300 500 400 500", "click ImageButtonBack" );
		Assert.Equal( "book_prlg_pic01", Sprite( "SpritePic" ) );
		Assert.False( Shown( "ImageButtonBack" ) );

		Rect rect = Find<Camera>( "CameraPic" ).rect;
		// Horizontally the margins match, since 0.0625 + 0.875 + 0.0625 = 1.
		Assert.Equal( new[] { 0.0625f, 430f / 960f, 0.875f, 0.4375f }, new[] { rect.x, rect.y, rect.width, rect.height } );
		// Six more Next clicks from the first page run past the last page and load sceneWelcome.
		Run( Enumerable.Repeat( "click ImageButtonNext", 6 ).ToArray() );
		Assert.Contains( "scene sceneWelcome", Output );
	}

	[Fact]
	public void Welcome_PulsesThenSavesTheFirstStartAndGoesToTheTitle()
	{
		Start( "sceneWelcome" );
		float scale = GameObject.Find( "ImageButtonStart" ).transform.localScale.x;
		Run( "wait 0.2" );
		// After 0.2 seconds the start button has grown by at least 0.001 over its first scale, but
		// by no more than 1.095.
		Assert.InRange( GameObject.Find( "ImageButtonStart" ).transform.localScale.x, scale + 0.001f, 1.095f );
		Run( "click ImageButtonStart" );
		// Pressing start stores FirstBoot as 0 before loading the title.
		Assert.True( PlayerPrefs.HasKey( "FirstBoot" ) );
		Assert.Equal( 0, PlayerPrefs.GetInt( "FirstBoot" ) );
		Assert.Contains( "scene sceneTop", Output );
	}

	[Fact]
	public void Title_ShowsTheBookAndItsButtonsDoTheirPart()
	{
		SystemGlobals.UserLevel = 3;
		Start( "sceneTop" );
		// With UserLevel 3, both the button's normal sprite and its Background sprite use the icon
		// numbered 03.
		Assert.Equal( "top00_bookicon03", Find<UIImageButton>( "ImageButtonBook" ).normalSprite );
		Assert.Equal( "top00_bookicon03", GameObject.Find( "ImageButtonBook" ).transform.Find( "Background" ).GetComponent<UISprite>().spriteName );
		Assert.False( Shown( "NewBook" ) );
		Assert.False( Shown( "Hint" ) );
		Run( "click ImageButtonBook", "click ImageButtonTwitter", "click ImageButtonWeb", "click ImageButtonGirls" );
		// sceneBookTop is not in the build, so the book click only logs an error and the title
		// stays up with the book button shown.
		Assert.Contains( "error: scene sceneBookTop is not in the build", Output );
		Assert.True( Shown( "ImageButtonBook" ) );
		Assert.Contains( "open https://social.example/app_account", Output );
		Assert.Contains( "open http://product.example/?utm_source=pr", Output );
		Assert.Contains( "open https://photos.example/sp/", Output );

		// Each pair holds a button suffix and the scene it should load. The title is restarted
		// before each click so that every click starts from the title.
		foreach( string[] go in new[] { new[] { "Help", "sceneHelp" }, new[] { "Setting", "sceneSetting" }, new[] { "Start", "sceneGame" }, new[] { "Debug", "sceneMenu" } } ) {
			Start( "sceneTop" );
			Run( "click ImageButton" + go[0] );
			Assert.Contains( "scene " + go[1], Output );
		}
	}

	[Fact]
	public void Title_NewBookNoticeShowsOnceAndBlocksTheOtherButtons()
	{
		SystemGlobals.UserNewBook = true;
		Start( "sceneTop" );
		Assert.True( Shown( "NewBook" ) );
		Assert.False( Shown( "Hint" ) );
		// NewBook is saved as 0 while the notice is up, which is why the restart at the end no
		// longer shows it.
		Assert.Equal( 0, PlayerPrefs.GetInt( "NewBook" ) );
		Assert.True( Find<BoxCollider>( "ImageButtonBook" ).enabled );
		Run( "click ImageButtonHelp" );
		// While the notice is open the Help button's collider is disabled, so the click is
		// rejected with this message. The Book button's collider stays enabled.
		Assert.Contains( "ImageButtonHelp: no active object with an enabled collider", Output );
		Run( "click ImageButtonTop", "click ImageButtonHelp" );
		Assert.Contains( "scene sceneHelp", Output );
		Start( "sceneTop" );
		Assert.False( Shown( "NewBook" ) );
	}

	[Fact]
	public void Title_HintOnANewDayAtMostThree()
	{
		Start( "sceneTop" );
		Assert.False( Shown( "Hint" ) );
		// Even when no hint shows, today's date is saved as HintDate, so a hint appears at most
		// once per day.
		Assert.Equal( System.DateTime.Now.ToString( "yyyyMMdd" ), PlayerPrefs.GetString( "HintDate" ) );

		SystemGlobals.UserHintNo = 1;
		SystemGlobals.UserHintDate = "20000101";
		Start( "sceneTop" );
		// With HintNo 1 and an older date, window 01 is shown and HintNo is saved as 2. While the
		// hint is up, the colliders of the title buttons are disabled until it is closed.
		Assert.Equal( "hint00_window01", Sprite( "SpriteHint" ) );
		Assert.Equal( 2, PlayerPrefs.GetInt( "HintNo" ) );
		Assert.False( Find<BoxCollider>( "ImageButtonBook" ).enabled );
		Assert.False( Find<BoxCollider>( "ImageButtonStart" ).enabled );
		Run( "click ImageButtonHintClose" );
		Assert.False( Shown( "Hint" ) );
		Assert.True( Find<BoxCollider>( "ImageButtonStart" ).enabled );

		// The same day now sits in HintDate, so no hint shows. With HintNo 3 no hint shows even on
		// an older date.
		Start( "sceneTop" );
		Assert.False( Shown( "Hint" ) );
		SystemGlobals.UserHintNo = 3;
		SystemGlobals.UserHintDate = "20000101";
		Start( "sceneTop" );
		Assert.False( Shown( "Hint" ) );
	}

	[Fact]
	public void Title_MascotAnimatesAndTheWebButtonBlinks()
	{
		Start( "sceneTop" );
		UISprite web = GameObject.Find( "ImageButtonWeb" ).transform.Find( "Background" ).GetComponent<UISprite>();
		Assert.Equal( "top00_weblinkbutton00b", web.spriteName );
		Assert.Equal( "top00_camelion00a", Sprite( "SpriteLion" ) );
		Run( "wait 0.5" );
		// The web button background flips from variant b to a within 0.5 seconds. By 0.95 seconds
		// the mascot has reached frame e at this local position.
		Assert.Equal( "top00_weblinkbutton00a", web.spriteName );
		Run( "wait 0.45" );
		Assert.Equal( "top00_camelion00e", Sprite( "SpriteLion" ) );
		Assert.Equal( "(145, -36, 0)", GameObject.Find( "SpriteLion" ).transform.localPosition.ToString() );
	}

	[Fact]
	public void Help_TurnsSevenPagesAndCloses()
	{
		Start( "sceneHelp" );
		Assert.False( Shown( "ImageButtonB" ) );
		Assert.Equal( 0f, Find<UISprite>( "SpriteHelp1" ).alpha );
		Run( "click ImageButtonF", "wait 0.6" );
		Assert.Equal( 1f, Find<UISprite>( "SpriteHelp1" ).alpha );
		Assert.True( Shown( "ImageButtonB" ) );
		Run( "swipe 400 500 300 500", "wait 0.6" );
		Assert.Equal( 1f, Find<UISprite>( "SpriteHelp2" ).alpha );
		Run( "swipe 300 500 400 500", "wait 0.6" );
		Assert.Equal( 0f, Find<UISprite>( "SpriteHelp2" ).alpha );
		Run( Enumerable.Repeat( "click ImageButtonF", 5 ).ToArray() );
		Assert.False( Shown( "ImageButtonF" ) );
		// Eight slide sounds come from one click, two swipes and five clicks, so every page turn
		// in either direction plays one. The five clicks end on the last of the seven pages, where
		// the forward button hides.
		Assert.Equal( 8, Regex.Matches( Output, "sound ehon_slide" ).Count );
		Run( "click ImageButtonClose" );
		Assert.Contains( "scene sceneTop", Output );
	}

	[Fact]
	public void Settings_SlidersSetTheVolumesAndAreSavedOnLeaving()
	{
		Start( "sceneSetting" );
		Assert.Equal( 0.8f, Find<UISlider>( "SliderBGM" ).sliderValue );
		Run( "click ImageButtonBack" );
		Assert.Contains( "scene sceneTop", Output );
		// Leaving with no slider change saves no BgmVolume key.
		Assert.False( PlayerPrefs.HasKey( "BgmVolume" ) );

		Start( "sceneSetting" );
		Run( "slide SliderBGM 0.5", "slide SliderSE 0.3" );
		// Music plays at half the slider setting, so 0.5 gives 0.25. Moving the SE slider plays a
		// sample effect.
		Assert.Equal( 0.25f, GameObject.Find( "BGM00" ).GetComponent<AudioSource>().volume );
		Assert.Contains( "sound se_01", Output );
		Run( "key Escape" );
		// Escape saves both volumes and returns to the title, the second sceneTop line in Output.
		Assert.Equal( 0.5f, PlayerPrefs.GetFloat( "BgmVolume" ) );
		Assert.Equal( 0.3f, PlayerPrefs.GetFloat( "SeVolume" ) );
		Assert.Equal( 2, Regex.Matches( Output, "scene sceneTop" ).Count );

		Start( "sceneSetting" );
		Run( "click ImageButtonMail" );
		Assert.Contains( "scene scenePolicy", Output );
	}

	[Fact]
	public void SupportPage_MailsAndGoesBack()
	{
		Start( "scenePolicy" );
		Run( "click ImageButtonMail", "key Escape" );
		Assert.Contains( "open mailto:support@mail.example?subject=[cameLionAPP]Question", Output );
		Start( "scenePolicy" );
		Run( "click ImageButtonBack" );
		Assert.Equal( 2, Regex.Matches( Output, "scene sceneSetting" ).Count );
	}

	[Fact]
	public void DebugMenu_EditsProgressAndHoldsTheSampleControls()
	{
		SystemGlobals.UserTry = 12;
		Start( "sceneMenu" );
		// Labels start at level 0 and score 0, with the score padded to nine digits. TRY shows
		// UserTry.
		Assert.Equal( "LV 0 / 0", Find<UILabel>( "LabelLevel" ).text );
		Assert.Equal( "BS 000000000", Find<UILabel>( "LabelScore" ).text );
		Assert.Equal( "20130514", Find<UILabel>( "LabelVersion" ).text );
		Assert.Equal( "TRY 12", Find<UILabel>( "LabelTry" ).text );
		Run( "click ButtonBook100K" );
		Assert.Equal( "LV 0 / 100000", Find<UILabel>( "LabelLevel" ).text );
		SystemGlobals.UserLevelScore = 995000000;
		// With the score at 995000000, adding 10M stops at 999999999.
		Run( "click ButtonBook10M" );
		Assert.Equal( "LV 0 / 999999999", Find<UILabel>( "LabelLevel" ).text );
		Run( "click ButtonBookAll" );
		// BookAll gives level 10, score 0 and sets the epilogue flag. Reset clears them again.
		Assert.Equal( "LV 10 / 0", Find<UILabel>( "LabelLevel" ).text );
		Assert.True( SystemGlobals.UserEpilogue );
		Run( "click ButtonReset", "click ButtonScore500K" );
		Assert.Equal( "LV 0 / 0", Find<UILabel>( "LabelLevel" ).text );
		Assert.False( SystemGlobals.UserEpilogue );
		Assert.True( SystemGlobals.forceScore500k );

		Find<UIButton>( "ButtonBook1M" ).isEnabled = false;
		// The disabled button's tween turns its colour grey within 0.3 seconds, and a click on it
		// leaves the level unchanged.
		Run( "wait 0.3", "click ButtonBook1M" );
		Assert.Equal( Color.grey.r, Find<TweenColor>( "ButtonBook1M" ).color.r );
		Assert.Equal( "LV 0 / 0", Find<UILabel>( "LabelLevel" ).text );

		Assert.False( Shown( "PopupLanguage" ) );
		Run( "click ButtonLanguage" );
		Assert.Equal( new[] { "English", "Japanese" }, Find<UIPopupList>( "PopupLanguage" ).items );
		Run( "pick PopupLanguage Japanese" );
		Assert.Equal( "Japanese", Localization.instance.currentLanguage );

		Run( "slide SliderTime 0.5" );
		// The time slider at 0.5 shows 15 and at 0 shows 05, always as two digits.
		Assert.Equal( "15", Find<UILabel>( "LabelTime" ).text );
		Run( "slide SliderTime 0" );
		Assert.Equal( "05", Find<UILabel>( "LabelTime" ).text );
		Run( "click ButtonTop" );
		Assert.Contains( "scene sceneTop", Output );
	}

	[Fact]
	public void Sound_MusicAtHalfTheSettingNotRestartedAndEffectsRemoveThemselves()
	{
		Start( "sceneTop" );
		AudioSource music = GameObject.Find( "BGM00" ).GetComponent<AudioSource>();
		// The default setting of 0.8 is halved to 0.4 for the music.
		Assert.Equal( 0.4f, music.volume );
		Assert.True( music.isPlaying );
		Run( "click ImageButtonHelp", "wait 0.05" );
		// The track started on the title appears only once, so going to Help does not restart it.
		Assert.Single( Regex.Matches( Output, "music 2GirlsPhotographer" ) );
		// The one-shot effect object exists after 0.05 seconds and has removed itself by 0.25
		// seconds.
		Assert.NotNull( GameObject.Find( "AudioManager_SE(Clone)" ) );
		Run( "wait 0.2" );
		Assert.Null( GameObject.Find( "AudioManager_SE(Clone)" ) );

		LionAudio.PlayLoopSE( "time_limit" );
		Assert.Contains( "music time_limit", Output );
		Assert.Equal( 0.3f, GameObject.Find( "BGM01" ).GetComponent<AudioSource>().volume );
		LionAudio.StopMainBgm();
		Run( "wait 0.1" );
		// StopMainBgm fades the music rather than cutting it: after 0.1 seconds the volume lies
		// between 0.1 and 0.3, and by 0.3 seconds it is 0.
		Assert.InRange( music.volume, 0.1f, 0.3f );
		Run( "wait 0.2" );
		Assert.Equal( 0f, music.volume );

		SystemGlobals.UserBgmVolume = 0f;
		Start( "sceneTop" );
		// With the music setting at 0, the title does not start the music at all.
		Assert.False( GameObject.Find( "BGM00" ).GetComponent<AudioSource>().isPlaying );
	}

	[Fact]
	public void ScreenFit_TallScreenGrowsTheRootAndTheBoardFollows()
	{
		Host.SetScreen( 640, 1136 );
		StartRound();
		// On a 640x1136 screen the UI root's manual height grows to 1136.
		Assert.Equal( 1136, Find<UIRoot>( "UI Root" ).manualHeight );
		photo corner = Photos().Single( p => p.CellX == 0 && p.CellY == 0 );
		// A swipe that starts and ends at the same point acts as a tap. The tap on cell (0,0)
		// switches that photo's sprite to its b variant, which shows the board follows the grown
		// root.
		Run( "swipe 64 204 64 204" );
		Assert.EndsWith( "b", corner.GetComponent<UISprite>().spriteName );
	}
}
