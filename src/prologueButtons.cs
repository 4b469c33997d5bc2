using UnityEngine;

public class prologueButtons : MonoBehaviour {
	prologue	m_prologue;
	
	// Use this for initialization
	void Start () {
		m_prologue = GameObject.Find("Panel").GetComponent("prologue") as prologue;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		// Both buttons share this script and the action is chosen by object name, so renaming a
		// button disables it.
		if (gameObject.name == "ImageButtonBack") {
			m_prologue.PageBack();
		} else if (gameObject.name == "ImageButtonNext") {
			m_prologue.PageNext();
		}
	}
}
