/*
 * Pause menu click handler that picks its action from the button object's own name: continue, or
 * exit to the top scene.
 */
using UnityEngine;

public class pauseMenuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		if (gameObject.name == "ImageButtonCont") {
			Transform trans = this.gameObject.transform.FindChild("Background");
			// Removes the leftover position tween and re-centres the button background before
			// resuming.
			Object.Destroy(trans.gameObject.GetComponent<TweenPosition>());
			trans.localPosition = new Vector3(0f, 0f, 0f);

			LionAudio.PlaySE ("se_01");
			pauseSystem p = GameObject.Find( "SpriteBack" ).GetComponent<pauseSystem> ();
			p.Pause (false);
		}

		if (gameObject.name == "ImageButtonExit") {
			LionAudio.StopLoopSE();
			LionAudio.PlaySE( "se_02" );
			// Pause had set timeScale to 0, so it is restored before the scene loads.
			Time.timeScale = 1.0f;
			Application.LoadLevel("sceneTop");
		}
	}
}
