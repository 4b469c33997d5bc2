/*
 * Plays a timed intro and then removes itself. Update adds the elapsed time and fires every step
 * in seqTime whose start time has passed. Steps 0 to 7 each shrink and fade in one of the sprites
 * a to h. Step 8 invokes onGameStarted, hides those sprites and shows sprite i. Sprite i grows,
 * then grows further while fading out, and the whole object is destroyed when that finishes, which
 * also ends Update.
 */
using UnityEngine;

public class readygo : MonoBehaviour
{
	public delegate void OnGameStart(GameObject obj);

	/// <summary>
	/// The empty default lets Invoke run safely when no listener has been added.
	/// </summary>
	public OnGameStart onGameStarted = delegate(GameObject a)
	{
		//listenr
	};

	private float m_timer;
	private int m_sequence;
	/// <summary>
	/// Start time in seconds of each step, in ascending order; the last step starts at 60/45, about
	/// 1.33 s.
	/// </summary>
	private float[] seqTime = { 0.0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 60.0f/45.0f };
	private UISprite sprite_a;
	private UISprite sprite_b;
	private UISprite sprite_c;
	private UISprite sprite_d;
	private UISprite sprite_e;
	private UISprite sprite_f;
	private UISprite sprite_g;
	private UISprite sprite_h;
	private UISprite sprite_i;

	private void Start()
	{
		m_timer = 0.0f;
		m_sequence = 0;

		sprite_a = (UISprite)GameObject.Find( "SpriteReadyGo_A" ).GetComponent( "UISprite" );
		sprite_b = (UISprite)GameObject.Find( "SpriteReadyGo_B" ).GetComponent( "UISprite" );
		sprite_c = (UISprite)GameObject.Find( "SpriteReadyGo_C" ).GetComponent( "UISprite" );
		sprite_d = (UISprite)GameObject.Find( "SpriteReadyGo_D" ).GetComponent( "UISprite" );
		sprite_e = (UISprite)GameObject.Find( "SpriteReadyGo_E" ).GetComponent( "UISprite" );
		sprite_f = (UISprite)GameObject.Find( "SpriteReadyGo_F" ).GetComponent( "UISprite" );
		sprite_g = (UISprite)GameObject.Find( "SpriteReadyGo_G" ).GetComponent( "UISprite" );
		sprite_h = (UISprite)GameObject.Find( "SpriteReadyGo_H" ).GetComponent( "UISprite" );
		sprite_i = (UISprite)GameObject.Find( "SpriteReadyGo_I" ).GetComponent( "UISprite" );

		sprite_a.alpha = 0.0f;
		sprite_b.alpha = 0.0f;
		sprite_c.alpha = 0.0f;
		sprite_d.alpha = 0.0f;
		sprite_e.alpha = 0.0f;
		sprite_f.alpha = 0.0f;
		sprite_g.alpha = 0.0f;
		sprite_h.alpha = 0.0f;
		sprite_i.alpha = 0.0f;

		// Each sprite starts at three times its tween target (204 to 68, 120 to 40, 336 to 112),
		// so it shrinks into place while fading in over 4/30 s. Sprite i keeps its scene scale
		// until step 8.
		sprite_a.transform.localScale = new Vector3( 204.0f, 336.0f, 0.0f );
		sprite_b.transform.localScale = new Vector3( 204.0f, 336.0f, 0.0f );
		sprite_c.transform.localScale = new Vector3( 204.0f, 336.0f, 0.0f );
		sprite_d.transform.localScale = new Vector3( 204.0f, 336.0f, 0.0f );
		sprite_e.transform.localScale = new Vector3( 204.0f, 336.0f, 0.0f );
		sprite_f.transform.localScale = new Vector3( 120.0f, 336.0f, 0.0f );
		sprite_g.transform.localScale = new Vector3( 120.0f, 336.0f, 0.0f );
		sprite_h.transform.localScale = new Vector3( 120.0f, 336.0f, 0.0f );
	}

	private void SequenceForward( int seqno )
	{
		switch( seqno )
		{
		case 0:
			LionAudio.PlaySE("game_start");
			TweenScale.Begin(sprite_a.gameObject, 4.0f / 30, new Vector3(68f, 112f, 0));
			TweenAlpha.Begin(sprite_a.gameObject, 4.0f / 30, 1.0f);
			break;
		case 1:
			TweenScale.Begin(sprite_b.gameObject, 4.0f / 30, new Vector3(68f, 112f, 0));
			TweenAlpha.Begin(sprite_b.gameObject, 4.0f / 30, 1.0f);
			break;
		case 2:
			TweenScale.Begin(sprite_c.gameObject, 4.0f / 30, new Vector3(68f, 112f, 0));
			TweenAlpha.Begin(sprite_c.gameObject, 4.0f / 30, 1.0f);
			break;
		case 3:
			TweenScale.Begin(sprite_d.gameObject, 4.0f / 30, new Vector3(68f, 112f, 0));
			TweenAlpha.Begin(sprite_d.gameObject, 4.0f / 30, 1.0f);
			break;
		case 4:
			TweenScale.Begin(sprite_e.gameObject, 4.0f / 30, new Vector3(68f, 112f, 0));
			TweenAlpha.Begin(sprite_e.gameObject, 4.0f / 30, 1.0f);
			break;
		case 5:
			TweenScale.Begin(sprite_f.gameObject, 4.0f / 30, new Vector3(40f, 112f, 0));
			TweenAlpha.Begin(sprite_f.gameObject, 4.0f / 30, 1.0f);
			break;
		case 6:
			TweenScale.Begin(sprite_g.gameObject, 4.0f / 30, new Vector3(40f, 112f, 0));
			TweenAlpha.Begin(sprite_g.gameObject, 4.0f / 30, 1.0f);
			break;
		case 7:
			TweenScale.Begin(sprite_h.gameObject, 4.0f / 30, new Vector3(40f, 112f, 0));
			TweenAlpha.Begin(sprite_h.gameObject, 4.0f / 30, 1.0f);
			break;
		case 8:
			// Listeners are notified when sprite i appears, not after its animation ends.
			onGameStarted.Invoke( this.gameObject );

			sprite_a.alpha = 0.0f;
			sprite_b.alpha = 0.0f;
			sprite_c.alpha = 0.0f;
			sprite_d.alpha = 0.0f;
			sprite_e.alpha = 0.0f;
			sprite_f.alpha = 0.0f;
			sprite_g.alpha = 0.0f;
			sprite_h.alpha = 0.0f;
			sprite_i.alpha = 1.0f;

			TweenScale scaleTween = TweenScale.Begin(sprite_i.gameObject, 4.0f / 30, new Vector3(448f, 224f, 0));
			scaleTween.onFinished += (UITweener sender) =>
			{
				setScaleAlphaGo();
			};
			break;
		}
	}

	/// <summary>
	/// This is the second phase of sprite i. It fades out while growing from 448x224 to 672x336,
	/// and destroying the object stops this component's Update as well.
	/// </summary>
	private void setScaleAlphaGo()
	{
		TweenAlpha.Begin(sprite_i.gameObject, 4.0f / 30, 0);
		TweenScale scaleTween = TweenScale.Begin(sprite_i.gameObject, 4.0f / 30, new Vector3(672f, 336f, 0));
		scaleTween.onFinished += (UITweener sender) =>
		{
			Destroy( this.gameObject );
		};
	}

	private void Update()
	{
		m_timer += Time.deltaTime;
		// A long frame can fire several steps at once. If the timer jumps from 0.05 to 0.25, steps
		// 1 and 2 both run. Step 0 fires on the first Update, because its time is 0. Once
		// m_sequence reaches 9, the loop body never runs again.
		for( int i = m_sequence; i < seqTime.Length; i++ )
		{
			if( seqTime[i] > m_timer ) break;
			SequenceForward( i );
			m_sequence++;
		}
	}
}
