using UnityEngine;

public class topButtons : MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// Dispatches on this button's object name: most entries play a sound, then load a scene or
	/// open an external link, while the dialog close buttons return the top component to normal
	/// mode. Both book button names go to the book scene; unlisted names do nothing.
	/// </summary>
	void OnClick()
	{
		if( gameObject.name == "ImageButtonBook" || gameObject.name == "ImageButtonBook2" ) {
			LionAudio.PlaySE( "top_ehon" );
			Application.LoadLevel( "sceneBookTop" );
		} else if( gameObject.name == "ImageButtonHelp" ) {
			LionAudio.PlaySE( "se_01" );
			Application.LoadLevel( "sceneHelp" );
		} else if( gameObject.name == "ImageButtonSetting" ) {
			LionAudio.PlaySE( "se_01" );
			Application.LoadLevel( "sceneSetting" );
		} else if( gameObject.name == "ImageButtonStart" ) {
			LionAudio.PlaySE( "top_start" );
			Application.LoadLevel( "sceneGame" );
		} else if( gameObject.name == "ImageButtonTwitter" ) {
			LionAudio.PlaySE( "se_01" );
			Application.OpenURL("https://social.example/app_account");
		} else if( gameObject.name == "ImageButtonWeb" ) {
			LionAudio.PlaySE( "se_01" );
			Application.OpenURL("http://product.example/?utm_source=pr&utm_medium=banner&utm_campaign=camelionapp");
		} else if( gameObject.name == "ImageButtonGirls" ) {
			LionAudio.PlaySE( "se_01" );
			Application.OpenURL("https://photos.example/sp/common/information/machine/machineExplain18?extg=sp_etc_girls_all_girlsinfo012");
		} else if( gameObject.name == "ImageButtonTop" ) {
			LionAudio.PlaySE( "se_01" );
			// The top component is looked up on the Camera object, not on Panel as in the help and
			// setting scenes.
			top t = GameObject.Find( "Camera" ).GetComponent( "top" ) as top;
			t.NewBookDialogClose();
		} else if( gameObject.name == "ImageButtonHintClose" ) {
			LionAudio.PlaySE( "se_02" );
			top t = GameObject.Find( "Camera" ).GetComponent( "top" ) as top;
			t.HintDialogClose();
		} else if( gameObject.name == "ImageButtonDebug" ) {
			LionAudio.PlaySE( "se_01" );
			Application.LoadLevel( "sceneMenu" );
		}
	}
}
