/*
 * Each menu button edits SystemGlobals user values chosen by its object name, then asks the menu
 * component on Panel to redraw its labels.
 */
using UnityEngine;

public class menuButtons : MonoBehaviour 
{
	/// <summary>
	/// Caps the level score after each increment so it stays within nine digits.
	/// </summary>
	const int SCORE_MAX = 999999999;

	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnClick()
	{
		if( gameObject.name == "ButtonReset" ) {
			SystemGlobals.resetUserData();
			menu m = GameObject.Find( "Panel" ).GetComponent( "menu" ) as menu;
			m.SetText();
		}
		if( gameObject.name == "ButtonBookAll" ) {
			// Raises the level to 10 with its score cleared; a level already 10 or above is kept,
			// but the epilogue flag is set in both cases.
			if (SystemGlobals.UserLevel < 10)
			{
				SystemGlobals.UserLevel = 10;
				SystemGlobals.UserLevelScore = 0;
				menu m = GameObject.Find("Panel").GetComponent("menu") as menu;
				m.SetText();
			}
			SystemGlobals.UserEpilogue = true;
		}
		if( gameObject.name == "ButtonTop" ) {
			Application.LoadLevel( "sceneTop" );
		}
		if( gameObject.name == "ButtonBook100K" ) {
			SystemGlobals.UserLevelScore += 100000;
			// For example 999,950,000 plus 100,000 would be 1,000,050,000, so it is clamped to
			// 999,999,999.
			if (SystemGlobals.UserLevelScore > SCORE_MAX) SystemGlobals.UserLevelScore = SCORE_MAX;
			menu m = GameObject.Find( "Panel" ).GetComponent( "menu" ) as menu;
			m.SetText();
		}
		if( gameObject.name == "ButtonBook1M" ) {
			SystemGlobals.UserLevelScore += 1000000;
			if (SystemGlobals.UserLevelScore > SCORE_MAX) SystemGlobals.UserLevelScore = SCORE_MAX;
			menu m = GameObject.Find( "Panel" ).GetComponent( "menu" ) as menu;
			m.SetText();
		}
		if( gameObject.name == "ButtonBook10M" ) {
			SystemGlobals.UserLevelScore += 10000000;
			if (SystemGlobals.UserLevelScore > SCORE_MAX) SystemGlobals.UserLevelScore = SCORE_MAX;
			menu m = GameObject.Find( "Panel" ).GetComponent( "menu" ) as menu;
			m.SetText();
		}
		if( gameObject.name == "ButtonScore500K" ) {
			SystemGlobals.forceScore500k = true;
		}
	}
}
