using UnityEngine;

public class helpButtons : MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// Forwards this button's object name to the help component on the Panel object.
	/// </summary>
	void OnClick()
	{
		help h = GameObject.Find( "Panel" ).GetComponent( "help" ) as help;
		h.ButtonOnClick( gameObject.name );
	}
}
