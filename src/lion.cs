/*
 * Animates the corner lion sprite on a one-second loop. Update advances timeCounter, and the mode
 * set through anime picks which frame table maps that time to a sprite and a vertical offset.
 */
using UnityEngine;

public class lion : MonoBehaviour {
	public enum animeMode{
		Stable,
		ComboMax,
		Fever
	}

	const float POS_X = -208f;
	const float POS_Y = 336f;
	
	UISprite m_lion;
	
	string[] comboImages = { "game00_cl_combomax00a",
								"game00_cl_combomax00b",
								"game00_cl_combomax00c" } ;
	string[] feverImages = { "game00_cl_fever00a",
								"game00_cl_fever00b",
								"game00_cl_fever00c",
								"game00_cl_fever00d",
								"game00_cl_fever00e",
								"game00_cl_fever00f" } ;

	private float timeCounter;
	private animeMode m_anime;

	public animeMode anime{
		set{ 
			m_anime = value;
			timeCounter = 0; //再生開始
		}
	}

	// Use this for initialization
	void Start () {
		m_lion = this.GetComponent<UISprite>();
	}

	void UpdateNormal(){
		// Wraps the time to at most 1 s, so each loop spans 30 frames at the 30 fps used below.
		while (timeCounter > 1) {
			timeCounter--;
		}

		// Normal mode swaps between two sprites every half second.
		if (timeCounter < 0.5f) {
			m_lion.spriteName = "game00_cl_tsujou00a";
		} else {
			m_lion.spriteName = "game00_cl_tsujou00b";
		}
		m_lion.transform.localPosition = new Vector3(POS_X, POS_Y, 0);

		return;
	}

	void UpdateComboMax(){
		int y = 0;
		while (timeCounter > 1) {
			timeCounter--;
		}

		// Frames 8-13 lift the sprite 20 units; for example, timeCounter 0.4 gives frame 12, image
		// b, y +20.
		int frame = (int)(timeCounter * 30);
		int i = 0;

		if (frame <= 3) {
			i = 0;
		} else if (frame <= 6) {
			i = 2;
		} else if (frame <= 7) {
			i = 1;
		} else if (frame <= 12) {
			i = 1;
			y = 20;
		} else if (frame <= 13) {
			i = 0;
			y = 20;
		} else if (frame <= 16) {
			i = 0;
		} else if (frame <= 19) {
			i = 2;
		} else {
			i = 0;
		}

		m_lion.spriteName = comboImages [i];
		m_lion.transform.localPosition = new Vector3(POS_X, POS_Y + y, 0);
	}

	void UpdateFever(){
		int y = 0;
		while (timeCounter > 1) {
			timeCounter--;
		}
		
		// The fever hop rises through 40, 70 and 20 over frames 17-25; frame 20 gives image d at y
		// +70.
		int frame = (int)(timeCounter * 30);
		int i = 0;
		
		if (frame <= 9) {
			i = 0;
		} else if (frame <= 12) {
			i = 5;
		} else if (frame <= 14) {
			i = 1;
		} else if (frame <= 16) {
			i = 2;
		} else if (frame <= 19) {
			i = 3;
			y = 40;
		} else if (frame <= 22) {
			i = 3;
			y = 70;
		} else if (frame <= 25) {
			i = 4;
			y = 20;
		} else if (frame <= 27) {
			i = 4;
		} else {
			i = 5;
		}
		
		m_lion.spriteName = feverImages [i];
		m_lion.transform.localPosition = new Vector3(POS_X, POS_Y + y, 0);
	}
	
	// Update is called once per frame
	void Update () {	
		// Uses scaled time, so the lion freezes while the pause sets timeScale to 0.
		timeCounter += Time.deltaTime;

		switch (m_anime) {
		case animeMode.Stable:
			UpdateNormal();
			break;
			
		case animeMode.ComboMax:
			UpdateComboMax();
			break;
			
		case animeMode.Fever:
			UpdateFever();
			break;
		default:
			break;
		}
	}
}
