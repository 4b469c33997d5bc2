/*
 * Each button plays a sound and acts by its GameObject name. Next turns a page on the Panel's
 * resultPages; the other buttons load the book, game or top scene.
 */
using UnityEngine;

public class resultButtons : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		if (gameObject.name == "ImageButtonNext") {
			LionAudio.PlaySE("se_01");
			
			// The Panel's resultPages is looked up on each click rather than cached.
			resultPages	resultPages = GameObject.Find("Panel").GetComponent("resultPages") as resultPages;
			resultPages.NextPage();
		} else if (gameObject.name == "ImageButtonRead") {
			LionAudio.PlaySE("result_read");
			
			// 絵本ボタンを押したら最初のシーンに飛ぶ
			Application.LoadLevel("sceneBookTop");
		} else if (gameObject.name == "ImageButtonRetry") {
			LionAudio.PlaySE("se_01");
			
			Application.LoadLevel("sceneGame");				// ゲーム画面に飛ぶ
		} else if (gameObject.name == "ImageButtonTop") {
			LionAudio.PlaySE("se_01");
			
			Application.LoadLevel("sceneTop");				// TOP画面に飛ぶ
		}
	}
}
