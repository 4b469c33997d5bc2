/*
 * Time-bonus popup. A watch sprite grows, then shrinks while the whole object eases toward the top
 * of the time gauge's bar; there a balloon pulses and the object destroys itself. Each step starts
 * from the previous tween's onFinished, so Init is the only entry point.
 */
using UnityEngine;

public class celltimebonus : MonoBehaviour {

	private const float BALLOON_WIDTH = 112f;
	private const float BALLOON_HEIGHT = 112f;
	
	private UISprite m_balloon;
	private UISprite m_watch;
	private float m_movetime;
	private Vector3 m_tgtPos = Vector3.zero;

	void Start () {
	}

	public void Init( GameObject parent, Vector3 pos ){
		m_balloon = this.transform.FindChild ("SpriteBalloon").GetComponent<UISprite> ();
		m_watch = this.transform.FindChild ("SpriteWatch").GetComponent<UISprite> ();

		m_balloon.depth = 200;
		m_watch.depth = 200;
	
		this.transform.parent = parent.transform;
		this.transform.localPosition = pos;
		this.transform.localScale = new Vector3( 1f, 1f, 1f );


		time timeGauge = GameObject.Find ("SpriteTimeGauge").GetComponent<time> ();

		// The target is the gauge bar's top x at a fixed y of -436, in the same parent-local space
		// as pos.
		m_tgtPos = new Vector3 ( timeGauge.GetBarTopX(), -436f, 0f );

		// Travel time scales with distance: it is capped at 0.4 s (distance 500) and floored at
		// 0.2 s. A distance of 200 gives 0.16, raised to 0.2; a distance of 400 gives 0.32.
		float dist = Vector3.Distance( pos, m_tgtPos );

		if( dist > 500f ){
			dist = 500f;
		}
		m_movetime = 0.4f * dist / 500f;
		if( m_movetime < 0.2f ){
			m_movetime = 0.2f;
		}
		m_balloon.alpha = 0f;
		m_balloon.transform.localScale = new Vector3( 0f, 0f, 1f ) ;

		TweenScale ts = TweenScale.Begin (m_watch.gameObject, 10f / 60, new Vector3 (192f, 192f, 1f));
		ts.onFinished += ( UITweener sender ) => {
			SetTween00();
		};
	}

	private void SetTween00(){
		TweenScale.Begin (m_watch.gameObject, m_movetime, new Vector3 (48f, 48f, 1f));

		TweenPosition tp = TweenPosition.Begin (gameObject, m_movetime, m_tgtPos);
		tp.method = UITweener.Method.EaseIn;
		tp.onFinished += ( UITweener sender ) => {
			SetTween01();
		};
	}

	/// <summary>
	/// The watch hides, and the balloon, starting from scale 0, pops to 224, back to 112, out to
	/// 134.4 and back to 112, taking 4/30 s per step.
	/// </summary>
	private void SetTween01(){
		m_watch.alpha = 0f;
		m_balloon.alpha = 1f;
		TweenScale ts = TweenScale.Begin (m_balloon.gameObject, 4f / 30, new Vector3 (224f, 224f, 0f));
		ts.onFinished += ( UITweener sender ) => {
			SetTween02();
		};
	}

	private void SetTween02(){
		TweenScale ts = TweenScale.Begin (m_balloon.gameObject, 4f / 30, new Vector3 (BALLOON_WIDTH, BALLOON_HEIGHT, 0f));
		ts.onFinished += ( UITweener sender ) => {
			SetTween03();
		};
	}

	private void SetTween03(){
		TweenScale ts = TweenScale.Begin (m_balloon.gameObject, 4f / 30, new Vector3 (BALLOON_WIDTH * 1.2f, BALLOON_HEIGHT * 1.2f, 0f));
		ts.onFinished += ( UITweener sender ) => {
			SetTween04();
		};
	}

	private void SetTween04(){
		TweenScale ts = TweenScale.Begin (m_balloon.gameObject, 4f / 30, new Vector3 (BALLOON_WIDTH, BALLOON_HEIGHT, 0f));
		ts.onFinished += ( UITweener sender ) => {
			// Destroyed rather than pooled after the last pulse.
			Destroy( gameObject );
		};
	}
	// Update is called once per frame
	void Update () {
	}
}
