// The host's part: builds the scenes and prefabs that Unity would load from the game's scene files,
// with just the objects and components that the scripts look up or that a component needs, their
// fields set as the inspector would. Nothing is drawn.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each build function passed to Host.RegisterScene runs later, inside Host.Load, every time
	/// that scene is loaded, while the prefabs and the resource are made once here. Run this before
	/// Host.Start: Load indexes the scene table directly, so an unregistered name there throws
	/// instead of printing the error that Application.LoadLevel prints.
	/// </summary>
	public static void Register()
	{
		// The prefab object itself is stored under its name, so Resources.Load("AudioManager_SE")
		// hands back this object.
		Host.RegisterResource( "AudioManager_SE", Host.Prefab( () => Obj( "AudioManager_SE", null, typeof( AudioSource ), typeof( AudioManager_SE ) ) ) );
		// Built through Host.Prefab, these three objects stay outside every scene, so scene loads
		// never find, update or destroy them, and the sceneGame closure hands the same three to
		// each new board.
		GameObject photoPrefab = Host.Prefab( () => Obj( "photo", null, typeof( UISprite ), typeof( photo ) ) );
		GameObject cellpointPrefab = Host.Prefab( () => {
			GameObject go = Obj( "cellpoint", null, typeof( cellpoint ) );
			// The number holder gets four digit sprites, SpriteCellPointNum1 to
			// SpriteCellPointNum4.
			Sprites( Obj( "CellPointNum", go ), "SpriteCellPointNum", 1, 4 );
			Obj( "SpriteCellPointFever", go, typeof( UISprite ) );
			Obj( "SpriteCellPointBalloon", go, typeof( UISprite ) );
			return go;
		} );
		GameObject celltimebonusPrefab = Host.Prefab( () => {
			GameObject go = Obj( "celltimebonus", null, typeof( celltimebonus ) );
			Obj( "SpriteBalloon", go, typeof( UISprite ) );
			Obj( "SpriteWatch", go, typeof( UISprite ) );
			return go;
		} );

		Host.RegisterScene( "sceneBoot", () => {
			// Load wakes the components only after the whole build function has run, so the order
			// in which a scene creates its objects does not decide which Awake can see which
			// object.
			Common();
			Obj( "Main Camera", null, typeof( boot ) );
			Obj( "bootlogo", null, typeof( GUITexture ) );
		} );

		Host.RegisterScene( "scenePrologue", () => {
			Common();
			Obj( "Panel", null, typeof( prologue ) );
			GameObject pic = Obj( "SpritePic", null, typeof( UISprite ) );
			pic.transform.localPosition = new Vector3( 0f, 160f, 0f );
			// TopLeft and BottomRight below are children at ±0.5 of this picture, so with the
			// parent's scale applied they mark its corners: with a scale of 560x420 at (0,160),
			// they fall at (-280,370) and (280,-50).
			pic.transform.localScale = new Vector3( 560f, 420f, 1f );
			Obj( "SpritePicF", null, typeof( UISprite ) );
			Obj( "SpriteText", null, typeof( UISprite ) );
			// Both names start with ImageButton, so Button also gives each one buttonEffectPush
			// and a Background sprite child.
			Button( "ImageButtonBack", null, typeof( prologueButtons ) );
			Button( "ImageButtonNext", null, typeof( prologueButtons ) );
			// A world unit is a pixel on 640x960.
			Obj( "Camera", null, typeof( Camera ) ).GetComponent<Camera>().orthographicSize = 480f;
			UIViewport viewport = Obj( "CameraPic", null, typeof( Camera ), typeof( UIViewport ) ).GetComponent<UIViewport>();
			viewport.topLeft = Obj( "TopLeft", pic ).transform;
			viewport.topLeft.localPosition = new Vector3( -0.5f, 0.5f, 0f );
			viewport.bottomRight = Obj( "BottomRight", pic ).transform;
			viewport.bottomRight.localPosition = new Vector3( 0.5f, -0.5f, 0f );
		} );

		Host.RegisterScene( "sceneWelcome", () => {
			Common();
			Button( "ImageButtonStart", null, typeof( welcomeButton ), typeof( buttonPopping ) );
		} );

		Host.RegisterScene( "sceneTop", () => {
			Common();
			Obj( "Camera", null, typeof( Camera ), typeof( top ) );
			Button( "ImageButtonBook", null, typeof( UIImageButton ), typeof( topButtons ) );
			// These six get only topButtons, while Book and Web also carry a UIImageButton.
			foreach( string name in new[] { "Girls", "Help", "Setting", "Start", "Twitter", "Debug" } ) {
				Button( "ImageButton" + name, null, typeof( topButtons ) );
			}
			Button( "ImageButtonWeb", null, typeof( UIImageButton ), typeof( topButtons ), typeof( topWeb ) );
			Obj( "SpriteLion", null, typeof( UISprite ), typeof( topLion ) );
			// NewBook and Hint have no components: they only group the buttons and the sprite
			// placed under them.
			GameObject newBook = Obj( "NewBook", null );
			Button( "ImageButtonTop", newBook, typeof( topButtons ) );
			Button( "ImageButtonBook2", newBook, typeof( topButtons ) );
			GameObject hint = Obj( "Hint", null );
			Obj( "SpriteHint", hint, typeof( UISprite ) );
			Button( "ImageButtonHintClose", hint, typeof( topButtons ) );
		} );

		Host.RegisterScene( "sceneGame", () => {
			Common();
			// The board, its object manager and the pause system share one object, so a
			// GetComponent call on any of them finds the other two.
			GameObject back = Obj( "SpriteBack", null, typeof( UISprite ), typeof( board ), typeof( gameObjectManager ), typeof( pauseSystem ) );
			board b = back.GetComponent<board>();
			gameObjectManager m = back.GetComponent<gameObjectManager>();
			// The chained assignments give board and gameObjectManager the very same prefab
			// objects.
			b.photoPrefab = m.photoPrefab = photoPrefab;
			b.cellpointPrefab = m.cellpointPrefab = cellpointPrefab;
			b.celltimebonusPrefab = m.celltimebonusPrefab = celltimebonusPrefab;
			Obj( "Panel", null );
			GameObject ready = Obj( "ReadyGo", null, typeof( readygo ) );
			// Char 'A' through 'I' inclusive gives nine sprites, SpriteReadyGo_A to
			// SpriteReadyGo_I.
			for( char c = 'A'; c <= 'I'; c++ ) Obj( "SpriteReadyGo_" + c, ready, typeof( UISprite ) );
			Obj( "SpriteDropTimer", null, typeof( UISprite ), typeof( droptimer ) );
			GameObject gauge = Obj( "FeverGauge", null, typeof( fever ) );
			foreach( string name in new[] { "SpriteFeverGauge", "SpriteFeverMark", "SpriteFeverGaugeCover" } ) Obj( name, gauge, typeof( UISprite ) );
			Obj( "SpriteLion", null, typeof( UISprite ), typeof( lion ) );
			Obj( "SpriteText", null, typeof( UISprite ), typeof( textbox ) );
			Obj( "SpriteFirstMessage", null, typeof( UISprite ) );
			Obj( "SpriteTimeUp", null, typeof( UISprite ), typeof( timeup ) );
			Obj( "SpriteTimeGauge", null, typeof( UISprite ), typeof( time ) );
			foreach( string name in new[] { "SpriteTimeNX00", "SpriteTimeN0X0", "SpriteTimeN00X", "SpriteTimeColon", "SpriteTimeGaugeCover" } ) Obj( name, null, typeof( UISprite ) );
			// The score has nine digit sprites, SpritePointNum1 to SpritePointNum9, under Point.
			Sprites( Obj( "Point", null, typeof( point ) ), "SpritePointNum", 1, 9 );
			GameObject clearBonus = Obj( "SpriteClearBonus", null, typeof( bonus ) );
			Obj( "SpriteClearBonusFrame", clearBonus, typeof( UISprite ) );
			Sprites( clearBonus, "SpriteClearBonusN", 1, 5 );
			Obj( "SpriteClearBonusC1", clearBonus, typeof( UISprite ) );
			Obj( "SpriteClearLion", clearBonus, typeof( UISprite ) );
			Button( "PauseButton", null, typeof( pauseButton ) );
			GameObject pause = Obj( "PanelPause", null );
			Button( "ImageButtonCont", pause, typeof( pauseMenuButton ) );
			Button( "ImageButtonExit", pause, typeof( pauseMenuButton ) );
		} );

		Host.RegisterScene( "sceneResult", () => {
			Common();
			Obj( "Panel", null, typeof( resultPages ) );
			Obj( "SpriteLion", null, typeof( UISprite ), typeof( resultLion ) );
			GameObject apple = Obj( "BigApple", null, typeof( resultApple ) );
			foreach( string name in new[] { "SpriteBigAppleN1", "SpriteBigAppleN2", "SpriteBigAppleMax" } ) Obj( name, apple, typeof( UISprite ) );
			GameObject score = Obj( "Score", null, typeof( resultScore ) );
			// Ranges are inclusive, so Score holds 9, 9, 7 and 2 digit sprites for these four
			// prefixes.
			Sprites( score, "SpriteF1ScoreN", 1, 9 );
			Sprites( score, "SpriteF1BScoreN", 1, 9 );
			Sprites( score, "SpriteF1BonusN", 1, 7 );
			Sprites( score, "SpriteF1BonusPercentageN", 1, 2 );
			GameObject f1Apple = Obj( "F1Apple", score );
			foreach( string name in new[] { "SpriteF1AppleNum1", "SpriteF1AppleNum2", "SpriteF1AppleMax" } ) Obj( name, f1Apple, typeof( UISprite ) );
			Sprites( Obj( "F1Percentage", score ), "SpriteF1PercentN", 1, 2 );
			Obj( "SlicedSpriteF1Bar", score, typeof( UISprite ) );
			Sprites( Obj( "BestScore", null, typeof( resultBestScore ) ), "SpriteG2BScoreN", 1, 9 );
			foreach( string name in new[] { "I1LevelUp", "SpriteTextLevelUp", "SpriteTextComplete", "SpriteTextSecretStory", "SpriteTextLevelUpNewStory" } ) Obj( name, null, typeof( UISprite ) );
			foreach( string name in new[] { "Next", "Read", "Retry", "Top" } ) Button( "ImageButton" + name, null, typeof( resultButtons ) );
		} );

		Host.RegisterScene( "sceneHelp", () => {
			Common();
			Obj( "Panel", null, typeof( help ) );
			// A null parent and a start of 0 place seven sprites, SpriteHelp0 to SpriteHelp6, at
			// the root.
			Sprites( null, "SpriteHelp", 0, 6 );
			foreach( string name in new[] { "F", "B", "Close" } ) Button( "ImageButton" + name, null, typeof( helpButtons ) );
		} );

		Host.RegisterScene( "sceneSetting", () => {
			Common();
			Obj( "Panel", null, typeof( setting ) );
			// Each slider gets a child named Thumb; the name lacks the ImageButton prefix, so it
			// gets a collider but no push effect. Shell's slide command looks for this child by
			// name.
			foreach( string name in new[] { "SliderBGM", "SliderSE" } ) Button( "Thumb", Obj( name, null, typeof( UISlider ) ), typeof( settingThumb ) );
			// Button returns the object, so the key binding is reached in the same statement and
			// set to Escape.
			Button( "ImageButtonBack", null, typeof( settingButtons ), typeof( UIButtonKeyBinding ) ).GetComponent<UIButtonKeyBinding>().keyCode = KeyCode.Escape;
			Button( "ImageButtonMail", null, typeof( settingButtons ) );
		} );

		Host.RegisterScene( "scenePolicy", () => {
			Common();
			Obj( "Panel", null, typeof( policy ) );
			Button( "ImageButtonBack", null, typeof( policyButtons ), typeof( UIButtonKeyBinding ) ).GetComponent<UIButtonKeyBinding>().keyCode = KeyCode.Escape;
			Button( "ImageButtonMail", null, typeof( policyButtons ) );
		} );

		// The debug menu is also the one home of the components that no other scene places.
		Host.RegisterScene( "sceneMenu", () => {
			Common();
			Obj( "Panel", null, typeof( menu ) );
			foreach( string name in new[] { "LabelLevel", "LabelScore", "LabelVersion", "LabelTry" } ) Obj( name, null, typeof( UILabel ) );
			// Names built as "Button" + name do not match the ImageButton prefix, so these menu
			// buttons carry only UIButton, menuButtons and a collider.
			foreach( string name in new[] { "Reset", "BookAll", "Top", "Book100K", "Book1M", "Book10M", "Score500K" } ) {
				Button( "Button" + name, null, typeof( UIButton ), typeof( menuButtons ) );
			}
			// The assets carry only names: currentLanguage starts at the first, English, and
			// accepts only a name listed here.
			Obj( "Localization", null, typeof( Localization ) ).GetComponent<Localization>().languages =
				new[] { new TextAsset { name = "English" }, new TextAsset { name = "Japanese" } };
			GameObject popup = Obj( "PopupLanguage", null, typeof( UIPopupList ), typeof( LanguageSelection ) );
			// Deactivated while the scene is still being built, so Load skips this object when it
			// wakes the scene's components. The popup is the target of ButtonLanguage's
			// UIButtonActivate.
			popup.SetActive( false );
			Button( "ButtonLanguage", null, typeof( UIButtonActivate ) ).GetComponent<UIButtonActivate>().target = popup;
			// The slider's label is the LabelTime object created inside the same statement.
			Obj( "SliderTime", null, typeof( UISlider ), typeof( slider ) ).GetComponent<slider>().sliderLabel =
				Obj( "LabelTime", null, typeof( UILabel ) ).GetComponent<UILabel>();
		} );
	}

	// Every scene holds a UI root and an audio manager with its two channels.
	static void Common()
	{
		// Every scene builds these first, so a UIRoot, left at its default manual height of 960,
		// and the AudioManager with BGM00 and BGM01 under it exist wherever a scene's scripts look
		// for them.
		Obj( "UI Root", null, typeof( UIRoot ), typeof( ScreenAdjust ) );
		GameObject audio = Obj( "AudioManager", null, typeof( AudioManager ) );
		Obj( "BGM00", audio, typeof( AudioSource ) );
		Obj( "BGM01", audio, typeof( AudioSource ) );
	}

	/// <summary>
	/// Parents the new object only when a parent is given, since null leaves it at the root, and
	/// adds the types in the order listed. With no types it is a bare grouping object; the object
	/// is returned so callers can set fields or hang children on it.
	/// </summary>
	static GameObject Obj( string name, GameObject parent, params Type[] types )
	{
		GameObject go = new GameObject( name );
		if( parent != null ) go.transform.parent = parent.transform;
		foreach( Type t in types ) go.AddComponent( t );
		return go;
	}

	static void Sprites( GameObject parent, string prefix, int first, int last )
	{
		// The range is inclusive, so 1 to 4 makes prefix1 to prefix4, and a first above last makes
		// nothing.
		for( int i = first; i <= last; i++ ) Obj( prefix + i, parent, typeof( UISprite ) );
	}

	// Buttons carry a collider for NGUI's taps; an ImageButton also its push effect and Background.
	static GameObject Button( string name, GameObject parent, params Type[] types )
	{
		GameObject go = Obj( name, parent, types );
		// The collider is added after the listed types, which a caller such as UICamera.Tap needs,
		// since it refuses objects without an enabled collider.
		go.AddComponent<BoxCollider>();
		if( name.StartsWith( "ImageButton" ) ) {
			go.AddComponent<buttonEffectPush>();
			// The prefix check goes by name only, so PauseButton, Thumb and Button* names get no
			// Background child.
			Obj( "Background", go, typeof( UISprite ) );
		}
		return go;
	}
}
