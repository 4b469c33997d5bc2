/*
 * Draws the fever gauge and its mark. Set sizes the gauge and swaps the sprites, and Update spins
 * the mark while fever is on and the board is in the User phase.
 */
using UnityEngine;

public class fever : MonoBehaviour {
	private UISprite m_gauge;
	private UISprite m_apple;
	private bool m_fever;
	private float m_rotZ;

	private board m_board;

	// Use this for initialization
	void Start () {
		m_gauge = GameObject.Find ("SpriteFeverGauge").GetComponent<UISprite> ();
		m_apple = GameObject.Find ("SpriteFeverMark").GetComponent<UISprite> ();
		m_gauge.transform.localScale = new Vector3 (0, 30, 1);
		m_board = GameObject.Find( "SpriteBack" ).GetComponent<board> ();
	}

	public void Set( float gauge, bool fever ){
		m_fever = fever;

		// Width is 160 times gauge, with gauge clamped at 1 so the width stays within 160.
		if (gauge > 1f) {
			gauge = 1f;
		}
		Vector3 v = new Vector3( 160f * gauge, 30, 1 );

		m_gauge.transform.localScale = v;

		if ( m_fever ) {
			m_gauge.spriteName = "game00_fevergauge01";
			m_apple.spriteName = "game00_fevermark01";
		} else {
			m_gauge.spriteName = "game00_fevergauge00";
			m_apple.spriteName = "game00_fevermark00";
			// Leaving fever squares the mark upright and clears the stored angle.
			m_apple.transform.localRotation = Quaternion.AngleAxis( 0f, new Vector3( 0f, 0f, 1f ) );
			m_rotZ = 0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (m_board.Phase != board.GamePhase.User) {
			return;
		}
		if( m_fever ){
			// 8 degrees per frame, not per second, so one turn takes 45 frames.
			m_rotZ += 8f;
			if( m_rotZ > 360f ){
				m_rotZ -= 360f;
			}
			Quaternion quat = Quaternion.AngleAxis(-m_rotZ, new Vector3(0f, 0f, 1f));
			m_apple.transform.localRotation = quat;
		}
	}
}
