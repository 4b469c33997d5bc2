/*
 * Fills the menu scene labels from SystemGlobals; menuButtons calls SetText again after changing
 * those values.
 */
using UnityEngine;

public class menu : MonoBehaviour 
{
	void Start ()
	{
		SetText ();
	}

	public void SetText()
	{
		UILabel lvLabel = GameObject.Find( "LabelLevel" ).GetComponent( "UILabel" ) as UILabel;
		UILabel scoreLabel = GameObject.Find( "LabelScore" ).GetComponent( "UILabel" ) as UILabel;
		UILabel versionLabel = GameObject.Find( "LabelVersion" ).GetComponent( "UILabel" ) as UILabel;
		UILabel tryLabel = GameObject.Find ( "LabelTry" ).GetComponent ( "UILabel" ) as UILabel;

		lvLabel.text = string.Format ( "LV {0} / {1}", SystemGlobals.UserLevel, SystemGlobals.UserLevelScore );
		// The format pads to nine digits, so a best score of 1234 shows as BS 000001234.
		scoreLabel.text = string.Format ( "BS {0:000000000}", SystemGlobals.UserBestScore );
		versionLabel.text = "20130514";
		tryLabel.text = string.Format ( "TRY {0}", SystemGlobals.UserTry );
	}
	
	void Update ()
	{
	}
}
