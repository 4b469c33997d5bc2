/*
 * Top scene that sets the book button sprite from the book page count, then picks new-book dialog,
 * daily hint dialog or normal mode, which decides which button colliders take clicks and which
 * dialog is shown. topButtons closes the dialogs through NewBookDialogClose and HintDialogClose.
 */
using UnityEngine;

public class top : MonoBehaviour 
{
	UIImageButton m_spritebook;
	BoxCollider m_bcGirls;
	BoxCollider m_bcHelp;
	BoxCollider m_bcSetting;
	BoxCollider m_bcStart;
	BoxCollider m_bcTwitter;
	BoxCollider m_bcWeb;
	BoxCollider m_bcBook;
	GameObject m_newbook;
	GameObject m_hint;

	private enum TopMode {
		Normal,
		NewBook,
		Hint,
	};

	void Start()
	{
		m_spritebook = GameObject.Find( "ImageButtonBook" ).GetComponent( "UIImageButton" ) as UIImageButton;
		// A count of 3 gives top00_bookicon03, used for all three button states and the background
		// sprite.
		string spritename = string.Format( "top00_bookicon{0:00}", SystemGlobals.BookPageCount );
		m_spritebook.normalSprite = spritename;
		m_spritebook.hoverSprite = spritename;
		m_spritebook.pressedSprite = spritename;
		UISprite back = m_spritebook.transform.FindChild( "Background" ).GetComponent( "UISprite" ) as UISprite;
		back.spriteName = spritename;

		m_bcGirls = GameObject.Find( "ImageButtonGirls" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcHelp = GameObject.Find( "ImageButtonHelp" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcSetting = GameObject.Find( "ImageButtonSetting" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcStart = GameObject.Find( "ImageButtonStart" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcTwitter = GameObject.Find( "ImageButtonTwitter" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcWeb = GameObject.Find( "ImageButtonWeb" ).GetComponent( "BoxCollider" ) as BoxCollider;
		m_bcBook = GameObject.Find( "ImageButtonBook" ).GetComponent( "BoxCollider" ) as BoxCollider;

		m_newbook = GameObject.Find( "NewBook" );
		m_hint = GameObject.Find( "Hint" );

		// The new-book dialog wins, and since CheckHintPage is not called then, the hint counter
		// is not advanced on that visit.
		if( SystemGlobals.UserNewBook ) {
			SetToppageMode( TopMode.NewBook );
		} else {
			int hint = CheckHintPage();
			if( hint >= 0 ) {
				UISprite hintsprite = GameObject.Find( "SpriteHint" ).GetComponent( "UISprite" ) as UISprite;
				hintsprite.spriteName = string.Format( "hint00_window0{0}", hint );

				SetToppageMode( TopMode.Hint );
			} else {
				SetToppageMode( TopMode.Normal );
			}
		}
		// Cleared and saved after the mode is chosen, so the new-book dialog shows on one visit
		// only.
		if( SystemGlobals.UserNewBook ) {
			SystemGlobals.UserNewBook = false;
			SystemGlobals.saveUserData();
		}

		LionAudio.PlayMainBgm( "2GirlsPhotographer" );

		Screen.orientation = ScreenOrientation.Portrait;
	}

	/// <summary>
	/// Returns the hint number to show, or -1. While fewer than three hints were used, the first
	/// visit only records the local date; a visit on a different date returns the current number
	/// and advances it, so hints 0, 1 and 2 appear on three later days.
	/// </summary>
	private int CheckHintPage()
	{
		int hint = -1;
		if( SystemGlobals.UserHintNo < 3 ) {
			string dateStr =  System.DateTime.Now.ToString( "yyyyMMdd" );
			if( SystemGlobals.UserHintDate == string.Empty ) {
				SystemGlobals.UserHintDate = dateStr;
				SystemGlobals.saveUserData();
			} else if( SystemGlobals.UserHintDate != dateStr ) {
				hint = SystemGlobals.UserHintNo;
				SystemGlobals.UserHintDate = dateStr;
				++SystemGlobals.UserHintNo;
				SystemGlobals.saveUserData();
			}
		}
		return hint;
	}

	public void NewBookDialogClose()
	{
		SetToppageMode( TopMode.Normal );
	}

	public void HintDialogClose()
	{
		SetToppageMode( TopMode.Normal );
	}

	private void SetToppageMode( TopMode mode )
	{
		m_bcGirls.enabled = ( mode == TopMode.Normal );
		m_bcHelp.enabled = ( mode == TopMode.Normal );
		m_bcSetting.enabled = ( mode == TopMode.Normal );
		m_bcStart.enabled = ( mode == TopMode.Normal );
		m_bcTwitter.enabled = ( mode == TopMode.Normal );
		m_bcWeb.enabled = ( mode == TopMode.Normal );
		// Unlike the other buttons, the book button stays clickable in new-book mode and is
		// disabled only while the hint is shown.
		m_bcBook.enabled = !( mode == TopMode.Hint );

		m_newbook.SetActive( mode == TopMode.NewBook );
		m_hint.SetActive( mode == TopMode.Hint );
	}

	void Update ()
	{
	}
}
