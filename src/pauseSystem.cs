/*
 * Pause toggle that moves the board between the User and Pause phases, freezing time and swapping
 * the pause button for the pause menu.
 */
using UnityEngine;

public class pauseSystem : MonoBehaviour {
	
	GameObject m_pauseMenu;
	GameObject m_pauseButton;

	public void Pause( bool pause ){

		// GameObject.Find skips inactive objects, so once the button is hidden it is reached
		// through the cached reference.
		GameObject p = GameObject.Find ("PauseButton");
		if (p != null) {
			m_pauseButton = p;
		}

		board b = GameObject.Find( "SpriteBack" ).GetComponent<board> ();

		if (pause) {
			// A request made in the wrong phase is ignored.
			if( b.Phase != board.GamePhase.User ){
				return;
			}
			b.Phase = board.GamePhase.Pause;
			Time.timeScale = 0.0f;
			m_pauseMenu.SetActive(true);
			m_pauseButton.SetActive(false);
		} else {
			if( b.Phase != board.GamePhase.Pause ){
				return;
			}
			b.Phase = board.GamePhase.User;
			Time.timeScale = 1.0f;
			m_pauseMenu.SetActive(false);
			m_pauseButton.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
		m_pauseMenu = GameObject.Find ("PanelPause");
		m_pauseMenu.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
