/*
 * Counts down game time from 60 s; TimeAdd adds time up to a 540 s cap. Update shortens the gauge
 * toward the remaining time at 40 s per second, and draws one minute digit and two second digits.
 * Under 10 s it switches to hurry sprites, posts TimeUpSoon, starts a looping sound and pulses the
 * background tint. At zero it stops, invokes onTimeUp once and stops the loop sound.
 */
using UnityEngine;

public class time : MonoBehaviour
{
	public delegate void OnTimeUp( GameObject obj );

	public OnTimeUp onTimeUp = delegate( GameObject a )
	{
		//listener
	};

	private float m_remain = 60.0f;	// ゲーム残り時間
	private UISprite m_gauge;
	private UISprite m_timenumX00;
	private UISprite m_timenum0X0;
	private UISprite m_timenum00X;
	private UISprite m_timeColon;

	private bool m_running;
	private float m_remainVisual = 60.0f;
	private bool m_sePlaying;
	private bool m_hurry;
	private UISprite m_back;
	private UISprite m_gaugeCover;
	private bool m_fevercolor;
	private UISprite m_feverGaugeCover;

	public bool Running
	{
		set { m_running = value; }
	}

	public bool FeverColor
	{
		set { m_fevercolor = value; }
	}

	public void TimeAdd( float timeadd )
	{
		m_remain += timeadd;
		if( m_remain > 540 ) m_remain = 540;
	}

	/// <summary>
	/// At full width 564 this returns 282.
	/// </summary>
	public float GetBarTopX()
	{
		return gameObject.transform.localScale.x-282.0f;
	}

	private void Start()
	{
		m_gauge = (UISprite)GetComponent( "UISprite" );
		GameObject sprite_timenumX00 = GameObject.Find("SpriteTimeNX00");
		m_timenumX00 = (UISprite)sprite_timenumX00.GetComponent("UISprite");
		GameObject sprite_timenum0X0 = GameObject.Find("SpriteTimeN0X0");
		m_timenum0X0 = (UISprite)sprite_timenum0X0.GetComponent("UISprite");
		GameObject sprite_timenum00X = GameObject.Find("SpriteTimeN00X");
		m_timenum00X = (UISprite)sprite_timenum00X.GetComponent("UISprite");
		GameObject sprite_timeColon = GameObject.Find( "SpriteTimeColon" );
		m_timeColon = (UISprite)sprite_timeColon.GetComponent("UISprite");
		m_remain = 60.0f;
		m_remainVisual = m_remain;
		m_back = (UISprite)( GameObject.Find( "SpriteBack" ).GetComponent( "UISprite" ) );
		m_gaugeCover = (UISprite)( GameObject.Find( "SpriteTimeGaugeCover" ).GetComponent( "UISprite" ) );
		m_feverGaugeCover = (UISprite)(GameObject.Find("SpriteFeverGaugeCover").GetComponent("UISprite"));
	}

	private void SetColor()
	{
		float wk = 0.0f;
		// wk is the phase within each second, or within each half second under 3 s. It is remapped
		// to a 0 to 1 pulse: a remaining time of 5.6 gives wk 0.6, which becomes 0.7. Outside the
		// last 10 s the tint stays at its base colour.
		if( m_remain < 10.0f && m_remain > 0.0f )
		{
			if( m_remain < 3.0f ) wk = ( m_remain % 0.5f ) * 2.0f;
			else wk = ( m_remain % 1.0f );
		}
		wk = Mathf.Max( 0.0f, Mathf.Min( 1.0f, wk * 2.0f - 0.5f ) );
		Color col;
		if (m_fevercolor)
		{
			col = new Color( 0.74f + 0.26f * wk, 0.74f - 0.02f * wk, 0.74f + 0.14f * wk );
		}
		else
		{
			col = new Color( 1.0f, 1.0f - 0.28f * wk, 1.0f - 0.14f * wk );
		}
		m_back.color = col;
		m_gaugeCover.color = col;
		m_feverGaugeCover.color = col;
	}

	private void Update()
	{
		if( m_running )
		{
			m_remain -= Time.deltaTime;
			if( m_remain <= 0 )
			{
				m_remain = 0;
                m_remainVisual = 0;
				m_running = false;
				onTimeUp.Invoke(this.gameObject);
				LionAudio.StopLoopSE();
			}
            // The visual value eases toward the real value at 40 s per second, so TimeAdd(10)
            // fills in about 0.25 s. The clamp prevents overshoot.
            if (m_remainVisual > m_remain)
            {
                m_remainVisual -= Time.deltaTime * 40;
                if (m_remainVisual < m_remain)
                {
                    m_remainVisual = m_remain;
                }
            }
            else
            {
                m_remainVisual += Time.deltaTime * 40;
                if (m_remainVisual > m_remain)
                {
                    m_remainVisual = m_remain;
                }
            }
		}

        // ゲージセット
		Vector3 vec = gameObject.transform.localScale;
		// 564 units equal 60 s, so anything above 60 s shows a full bar; for example, 120 s gives
		// 1128, which is clamped to 564.
		vec.x = (int)(564.0f * m_remainVisual / 60.0f);
		if (vec.x > 564.0f) vec.x = 564.0f;
		gameObject.transform.localScale = vec;

		// テキストセット
		int min1 = (int)(m_remain / 60);
		// For example, 75.4 s gives min1 = 1, sec1 = 1 and sec2 = 5. The 540 s cap keeps the
		// minutes to one digit.
		int sec = (int)(m_remain % 60);
		int sec1 = sec / 10;
		int sec2 = sec % 10;
		// min1 + sec1 is 0 only below 10 s, and m_hurry stays set, so this block runs once.
		if (min1 + sec1 == 0 && !m_hurry)
		{
			m_hurry = true;
			m_gauge.spriteName = "game00_timegauge01";
			m_timeColon.spriteName = "game00_time_font01b";
			textbox text = (textbox)(GameObject.Find("SpriteText").GetComponent("textbox"));
			text.TextMessage = textbox.TextMsg.TimeUpSoon;
		}
		m_timenumX00.spriteName = string.Format( "game00_time_font0{0}_{1}", m_hurry ? 1 : 0, min1 );
		m_timenum0X0.spriteName = string.Format( "game00_time_font0{0}_{1}", m_hurry ? 1 : 0, sec1 );
		m_timenum00X.spriteName = string.Format( "game00_time_font0{0}_{1}", m_hurry ? 1 : 0, sec2 );

		SetColor();

		if (!m_sePlaying && m_remain < 10.0f)
		{
			m_sePlaying = true;
			LionAudio.PlayLoopSE("time_limit");
		}
	}
}
