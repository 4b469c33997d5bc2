/*
 * Shows one message sprite, chosen by the message row and the fever column of msgNo. Once
 * TimeUpSoon has been shown, only Point1M can replace it. Start must run before either setter,
 * because it fetches the sprite.
 */
using UnityEngine;

public class textbox : MonoBehaviour
{
	public enum TextMsg
	{
		First,
		Stable1,
		Stable2,
		Stable3,
		AllClear,
		FeverStart,
		Point1M,
		TimeUpSoon
	}

	private UISprite m_sprite;

	/// <summary>
	/// One row per TextMsg in enum order. Column 0 is used outside fever and column 1 during fever,
	/// and the number is formatted to two digits.
	/// </summary>
	int[,] msgNo = {
					{ 0, 7 },
					{ 1, 7 },
					{ 2, 7 },
					{ 3, 7 },
					{ 4, 8 },
					{ 1, 9 },
					{ 5, 10 },
					{ 6, 11 }
				};

	private bool m_fever;
	private bool m_timeupsoon;
	private TextMsg m_textmsg;

	public TextMsg TextMessage
	{
		set
		{
			if( m_timeupsoon && value != TextMsg.Point1M ) return;
			m_textmsg = value;
			if( value == TextMsg.TimeUpSoon ) 	m_timeupsoon = true;
			SetSpriteName();
		}
	}

	public bool Fever
	{
		set { m_fever = value; SetSpriteName(); }
	}

	void SetSpriteName()
	{
		m_sprite.spriteName = string.Format( "game00_text{0:00}", msgNo[(int)m_textmsg, m_fever ? 1 : 0] );
	}

	void Start()
	{
		m_sprite = gameObject.GetComponent( "UISprite" ) as UISprite;
	}

	void Update()
	{
	}
}
