using UnityEngine;

public class policyButtons : MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// Back returns to the settings scene; the mail button opens a mail link with a preset subject
	/// through the platform URL handler.
	/// </summary>
	void OnClick()
	{
		if( gameObject.name == "ImageButtonBack" ) {
			LionAudio.PlaySE( "se_02" );
			Application.LoadLevel( "sceneSetting" );
		} else if( gameObject.name == "ImageButtonMail" ) {
			LionAudio.PlaySE( "se_01" );
			string mailtoAdrs = "mailto:support@mail.example";
			string mailtoSubject = "[cameLionAPP]Question";
			Application.OpenURL(mailtoAdrs + "?subject=" + mailtoSubject);
		}
	}
}
