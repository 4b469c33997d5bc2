using UnityEngine;

public class welcomeButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		LionAudio.PlaySE("se_01");
		
		// 起動したことをグローバルに記憶する
		SystemGlobals.FirstBoot = false;
		// Save before the scene change so the first-launch flag persists.
		SystemGlobals.saveUserData();
		
		Application.LoadLevel("sceneTop");
	}
}
