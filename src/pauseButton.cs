using UnityEngine;

/// <summary>
/// Opens the pause menu; pauseSystem ignores the request unless the game is in the User phase.
/// </summary>
public class pauseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		LionAudio.PlaySE ("se_01");
		pauseSystem p = GameObject.Find( "SpriteBack" ).GetComponent<pauseSystem> ();
		p.Pause (true);
	}
}
