/*
 * Blinks the web button on a one-second cycle, showing sprite b for the first half and sprite a
 * for the second, on the normal and pressed states and the background.
 */
using UnityEngine;

public class topWeb : MonoBehaviour
{
	private float m_timer = 0f;
	private UIImageButton m_button;
	private UISprite m_sprite;

	void Start()
	{
		m_button = gameObject.GetComponent( "UIImageButton" ) as UIImageButton;
		m_sprite = transform.Find( "Background" ).GetComponent( "UISprite" ) as UISprite;
	}

	// Update is called once per frame
	void Update()
	{
		m_timer += Time.deltaTime;
		while( m_timer >= 1f ) {
			m_timer -= 1f;
		}

		string name = "top00_weblinkbutton00a";
		if( m_timer < 0.5f ) {
			name = "top00_weblinkbutton00b";
		}
		m_button.normalSprite = name;
		m_button.pressedSprite = name;
		m_sprite.spriteName = name;
	}
}
