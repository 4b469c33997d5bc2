/*
 * Seven-page help viewer where pages SpriteHelp0 to SpriteHelp6 fade in or out, moved by the F and
 * B buttons through ButtonOnClick or by horizontal swipes from MouseListener, which Update must
 * poll each frame. Only page 0 starts visible and the back button starts hidden.
 */
using UnityEngine;

public class help : MonoBehaviour
{
	UISprite[] m_helps;
	int m_currentPage = 0;
	GameObject m_buttonF;
	GameObject m_buttonB;
	MouseListener m_mouse;

    void Start()
    {
		m_helps = new UISprite[7];
		for( int i = 0; i < 7; ++i ) {
			string name = string.Format( "SpriteHelp{0}", i );
			m_helps[i] = GameObject.Find( name ).GetComponent( "UISprite" ) as UISprite;
			m_helps[i].alpha = 0f;
		}
		m_helps[0].alpha = 1f;

		m_buttonF = GameObject.Find( "ImageButtonF" );
		m_buttonB = GameObject.Find( "ImageButtonB" );
		m_buttonB.SetActive( false );

		LionAudio.PlayMainBgm( "2GirlsPhotographer" );

		m_mouse = new MouseListener();
		m_mouse.onMouseUp += HandleMouseUp;
	}

	void dispPage( int current, int next )
	{
		// Pages stack in order, so going forward fades the next page in over the current one,
		// while going back shows the earlier page underneath and fades the current one out.
		if( current < next ) {
			m_helps[current].alpha = 1f;
			TweenAlpha.Begin( m_helps[next].gameObject, 0.5f, 1f );
		} else {
			m_helps[next].alpha = 1f;
			TweenAlpha.Begin( m_helps[current].gameObject, 0.5f, 0f );
		}

		m_buttonB.SetActive( m_currentPage != 0 );
		m_buttonF.SetActive( m_currentPage != 6 );
	}

	void HandleMouseUp (object sender, System.EventArgs e)
	{
		// A swipe must move more than 25 units: dragging right goes back a page, dragging left
		// goes forward, and smaller movement does nothing.
		if(m_mouse.CurrentPos.x - m_mouse.ClickPos.x > 25)
		{
			PageReverse();
		}
		else if(m_mouse.ClickPos.x - m_mouse.CurrentPos.x > 25)
		{
			PageForward();
		}
	}

	void PageForward()
	{
		if( m_currentPage < 6 )
		{
			LionAudio.PlaySE( "ehon_slide" );
			++m_currentPage;
			dispPage( m_currentPage - 1, m_currentPage );
		}
	}

	void PageReverse()
	{
		if( m_currentPage > 0 )
		{
			LionAudio.PlaySE( "ehon_slide" );
			--m_currentPage;
			dispPage( m_currentPage + 1, m_currentPage );
		}
	}

	public void ButtonOnClick( string buttonName )
	{
		if( buttonName == "ImageButtonClose" )
		{
			LionAudio.PlaySE( "se_02" );
			Application.LoadLevel( "sceneTop" );
		}
		else if( buttonName == "ImageButtonF" )
		{
			PageForward();
		}
		else if( buttonName == "ImageButtonB" )
		{
			PageReverse();
		}
	}

	void Update()
    {
		m_mouse.Update();
    }
}
