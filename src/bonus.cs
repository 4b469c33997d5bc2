/*
 * Shows the end-of-clear bonus panel. PopUp sets the digit sprites from a point value, credits the
 * points at once and starts the first tweens. Update then steps a small phase machine. A tween
 * started with eventrise set raises the shared m_phaseUpdate flag when it finishes, and Update
 * clears that flag and starts the next tween, so each phase waits for the one before it. Start
 * must run before PopUp, because it fetches every sprite by scene name and hides them all.
 */
using UnityEngine;

public class bonus : MonoBehaviour {

	/// <summary>
	/// Local y of the digit row; SetNumY lifts the digits to NUM_FEVER_Y when the fever frame is
	/// shown.
	/// </summary>
	private const float NUM_NORMAL_Y = 206f;
	private const float NUM_FEVER_Y = 221f;

	private UISprite m_sprite;
	private UISprite m_num1;
	private UISprite m_num2;
	private UISprite m_num3;
	private UISprite m_num4;
	private UISprite m_num5;
	private UISprite m_numC;
	private UISprite m_lion;

	/// <summary>
	/// Index of the next step Update will run; a finished tween raises m_phaseUpdate, and Update
	/// clears it as soon as it acts on it.
	/// </summary>
	private int m_phase;
	private bool m_phaseUpdate;

	private int m_point;
	private bool m_fever;

	// Use this for initialization
	void Start () {
		GameObject obj;

		obj = GameObject.Find ("SpriteClearBonusFrame");
		m_sprite = obj.GetComponent<UISprite>();

		obj = GameObject.Find ("SpriteClearBonusN1");
		m_num1 = obj.GetComponent<UISprite>();
		obj = GameObject.Find ("SpriteClearBonusN2");
		m_num2 = obj.GetComponent<UISprite>();
		obj = GameObject.Find ("SpriteClearBonusN3");
		m_num3 = obj.GetComponent<UISprite>();
		obj = GameObject.Find ("SpriteClearBonusN4");
		m_num4 = obj.GetComponent<UISprite>();
		obj = GameObject.Find ("SpriteClearBonusN5");
		m_num5 = obj.GetComponent<UISprite>();
		obj = GameObject.Find ("SpriteClearBonusC1");
		m_numC = obj.GetComponent<UISprite>();

		obj = GameObject.Find ("SpriteClearLion");
		m_lion = obj.GetComponent<UISprite>();

		SetAlpha (0f);
	}

	private void SetAlpha( float alpha ){
		m_sprite.alpha = alpha;
		m_num1.alpha = alpha;
		m_num2.alpha = alpha;
		m_num3.alpha = alpha;
		m_num4.alpha = alpha;
		m_num5.alpha = alpha;
		m_numC.alpha = alpha;
		m_lion.alpha = alpha;
	}

	/// <summary>
	/// eventrise decides whether this tween's finish advances the phase machine; tweens started
	/// with false just run alongside.
	/// </summary>
	private void SetTweenPosition( GameObject go, float duration, Vector3 pos, bool eventrise ){
		TweenPosition tp = TweenPosition.Begin( go, duration, pos );
		tp.onFinished += (UITweener sender) => {
			if( eventrise ){
				m_phaseUpdate = true;
			}
		};
	}

	private void SetTweenScale( GameObject go, float duration, float scale, bool eventrise ){
		Vector3 scv = new Vector3( scale, scale, 0f );
		TweenScale ts = TweenScale.Begin( go, duration, scv );
		ts.onFinished += (UITweener sender) => {
			if( eventrise ){
				m_phaseUpdate = true;
			}
		};
	}

	/// <summary>
	/// All the fades share one duration, so only the frame sprite's tween reports completion; the
	/// lion is not faded here and is moved away separately in phase 3.
	/// </summary>
	private void SetTweenAlpha( float duration, float alpha, bool eventrise ){
		TweenAlpha ta = TweenAlpha.Begin( m_sprite.gameObject, duration, alpha );
		ta.onFinished += (UITweener sender) => {
			if( eventrise ){
				m_phaseUpdate = true;
			}
		};
		TweenAlpha.Begin( m_num1.gameObject, duration, alpha );
		TweenAlpha.Begin( m_num2.gameObject, duration, alpha );
		TweenAlpha.Begin( m_num3.gameObject, duration, alpha );
		TweenAlpha.Begin( m_num4.gameObject, duration, alpha );
		TweenAlpha.Begin( m_num5.gameObject, duration, alpha );
		TweenAlpha.Begin( m_numC.gameObject, duration, alpha );
	}

	private void SetNumSub( Transform trans, float y ){
		Vector3 v = trans.localPosition;
		v.y = y;
		trans.localPosition = v;
	}

	private void SetNumY( bool fever ){
		float y;
		if( fever ){
			y = NUM_FEVER_Y;
		}else{
			y = NUM_NORMAL_Y;
		}
		
		SetNumSub( m_num1.gameObject.transform, y );
		SetNumSub( m_num2.gameObject.transform, y );
		SetNumSub( m_num3.gameObject.transform, y );
		SetNumSub( m_num4.gameObject.transform, y );
		SetNumSub( m_num5.gameObject.transform, y );
		SetNumSub( m_numC.gameObject.transform, y );
	}

	public void PopUp( int point, bool fever ){
		m_phase = 0;
		m_phaseUpdate = false;
		m_point = point;
		m_fever = fever;

		int sptr = 0;
		// Splits point into five decimal digits by subtracting each place already taken, e.g.
		// 12345 gives n5=1, n4=2, n3=3, n2=4, n1=5.
		int n5 = point/10000;
		sptr += (n5*10000);
		int n4 = (point-sptr)/1000;
		sptr += (n4*1000);
		int n3 = (point-sptr)/100;
		sptr += (n3*100);
		int n2 = (point-sptr)/10;
		sptr += (n2*10);
		int n1 = point-sptr;
		
		m_num5.spriteName = string.Format ("game00_clearbonus_font00_{0}", n5 );
		m_num4.spriteName = string.Format ("game00_clearbonus_font00_{0}", n4 );
		m_num3.spriteName = string.Format ("game00_clearbonus_font00_{0}", n3 );
		m_num2.spriteName = string.Format ("game00_clearbonus_font00_{0}", n2 );
		m_num1.spriteName = string.Format ("game00_clearbonus_font00_{0}", n1 );
		
		if( fever ){
			m_sprite.spriteName = string.Format ("game00_clearbonus01" );
		}else{
			m_sprite.spriteName = string.Format ("game00_clearbonus00" );
		}

		SetNumY(fever);
		// The panel starts at zero scale and the lion below at y -560, so the first tweens grow
		// the panel and raise the lion together.
		gameObject.transform.localScale = Vector3.zero;
		Vector3 v = new Vector3( 0f, -560f, 0f );
		m_lion.gameObject.transform.localPosition = v;
		SetAlpha (1f);
		// Only a zero ten-thousands digit is hidden, so 345 shows as 0345.
		m_num5.alpha = (n5==0)?0f:1f;

		// Both tweens take 0.13 s, but only the lion's raises the phase flag.
		SetTweenPosition (m_lion.gameObject, 0.13f, new Vector3(0f, -368f, 0f), true );
		SetTweenScale (gameObject, 0.13f, 1.1f, false );

		point p = GameObject.Find ("Point").GetComponent<point> ();
		// Points are credited immediately, doubled in fever, before the animation plays.
		p.AddPoint( m_point * (m_fever?2:1) );

		LionAudio.PlaySE ("photo_all_erase");
	}
	
	// Update is called once per frame
	void Update () {
		if( ! m_phaseUpdate ){
			return;
		}
		m_phaseUpdate = false;
		
		// Phases 0-2 bounce the scale 1.1 → 1 → 1.05 → 1. Phase 3 fades the panel and drops the
		// lion back. Phase 4 runs once the fade ends, forces every sprite including the lion to
		// zero alpha, and leaves m_phase at 4.
		switch( m_phase ){
		case 0:
			SetTweenScale( gameObject, 0.1f, 1f, true );
			m_phase ++;
			break;
		case 1:
			SetTweenScale( gameObject, 0.1f, 1.05f, true );
			m_phase ++;
			break;
		case 2:
			SetTweenScale( gameObject, 0.23f, 1f, true );
			m_phase ++;
			break;
		case 3:
			SetTweenAlpha( 0.133f, 0f, true );
			SetTweenPosition( m_lion.gameObject, 0.13f, new Vector3(0f, -560f, 0f), false );
			m_phase ++;
			break;
		case 4:
			SetAlpha (0f);
			break;
		}
	}
}
