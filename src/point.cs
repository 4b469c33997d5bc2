/*
 * Keeps a score and shows it with nine digit sprites, which Start finds by object name before
 * setting the score to zero. AddPoint adds to the score, posts a textbox message once when the
 * total first reaches 1,000,000, caps the total at 999,999,999 and redraws the digits.
 */
using UnityEngine;

public class point : MonoBehaviour
{
	private UISprite m_num1;
	private UISprite m_num2;
	private UISprite m_num3;
	private UISprite m_num4;
	private UISprite m_num5;
	private UISprite m_num6;
	private UISprite m_num7;
	private UISprite m_num8;
	private UISprite m_num9;
	private long m_point;

	/// <summary>
	/// The cap in AddPoint keeps the value inside int range.
	/// </summary>
	public int Point
	{
		get { return (int)m_point; }
	}

	private void Start()
	{
		m_num1 = (UISprite)GameObject.Find( "SpritePointNum1" ).GetComponent( "UISprite" );
		m_num2 = (UISprite)GameObject.Find( "SpritePointNum2" ).GetComponent( "UISprite" );
		m_num3 = (UISprite)GameObject.Find( "SpritePointNum3" ).GetComponent( "UISprite" );
		m_num4 = (UISprite)GameObject.Find( "SpritePointNum4" ).GetComponent( "UISprite" );
		m_num5 = (UISprite)GameObject.Find( "SpritePointNum5" ).GetComponent( "UISprite" );
		m_num6 = (UISprite)GameObject.Find( "SpritePointNum6" ).GetComponent( "UISprite" );
		m_num7 = (UISprite)GameObject.Find( "SpritePointNum7" ).GetComponent( "UISprite" );
		m_num8 = (UISprite)GameObject.Find( "SpritePointNum8" ).GetComponent( "UISprite" );
		m_num9 = (UISprite)GameObject.Find( "SpritePointNum9" ).GetComponent( "UISprite" );
		SetPoint( 0 );
	}

	/// <summary>
	/// Peels off digits from the highest place down, with wk holding the part already taken. For
	/// example, 1,234,567 gives f_7=1, f_6=2 and so on down to f_1=7, and f_8 and f_9 are 0, so
	/// leading zeros are drawn. m_num1 shows the ones digit.
	/// </summary>
	private void SetSprite()
	{
		long wk = 0;
		int f_9 = (int)( m_point / 100000000 );
		wk += f_9 * 100000000;
		int f_8 = (int)( ( m_point - wk ) / 10000000 );
		wk += f_8 * 10000000;
		int f_7 = (int)( ( m_point - wk ) / 1000000 );
		wk += f_7 * 1000000;
		int f_6 = (int)( ( m_point - wk ) / 100000 );
		wk += f_6 * 100000;
		int f_5 = (int)( ( m_point - wk ) / 10000 );
		wk += f_5 * 10000;
		int f_4 = (int)( ( m_point - wk ) / 1000 );
		wk += f_4 * 1000;
		int f_3 = (int)( ( m_point - wk ) / 100 );
		wk += f_3 * 100;
		int f_2 = (int)( ( m_point - wk ) / 10 );
		wk += f_2 * 10;
		int f_1 = (int)( m_point - wk );

		m_num1.spriteName = string.Format( "game00_point_font00_{0}", f_1 );
		m_num2.spriteName = string.Format( "game00_point_font00_{0}", f_2 );
		m_num3.spriteName = string.Format( "game00_point_font00_{0}", f_3 );
		m_num4.spriteName = string.Format( "game00_point_font00_{0}", f_4 );
		m_num5.spriteName = string.Format( "game00_point_font00_{0}", f_5 );
		m_num6.spriteName = string.Format( "game00_point_font00_{0}", f_6 );
		m_num7.spriteName = string.Format( "game00_point_font00_{0}", f_7 );
		m_num8.spriteName = string.Format( "game00_point_font00_{0}", f_8 );
		m_num9.spriteName = string.Format( "game00_point_font00_{0}", f_9 );
	}

	private void SetPoint( long point )
	{
		m_point = point;
		SetSprite();
	}

	public void AddPoint( long point )
	{
		long old = m_point;
		m_point += point;
		// The message fires only on the addition that moves the total from below 1,000,000 to at
		// least that value. The check runs before the cap.
		if( old < 1000000 && m_point >= 1000000 )
		{
			textbox text = (textbox)( GameObject.Find( "SpriteText" ).GetComponent( "textbox" ) );
			text.TextMessage = textbox.TextMsg.Point1M;
		}
		if( m_point > 999999999 ) m_point = 999999999;
		SetSprite();
	}

	private void Update()
	{
	}
}
