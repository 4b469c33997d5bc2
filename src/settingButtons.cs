using UnityEngine;

public class settingButtons : MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// Passes this button's object name to the setting component on the Panel object.
	/// </summary>
	void OnClick()
	{
		setting o = GameObject.Find( "Panel" ).GetComponent( "setting" ) as setting;
		o.ButtonOnClick( gameObject.name );
	}
}
