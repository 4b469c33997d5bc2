/*
 * Animates the result screen's lion sprite in one of four poses, switched through SetAnim. Banzai
 * and Handclap are frame loops driven from Update, which adds elapsed time to m_animTime and swaps
 * the sprite name by that time. Jump and Moonsalto are chains of TweenPosition steps instead: each
 * step sets a sprite frame, starts a tween whose length is the frame's hold time, and calls the
 * next step from onFinished. The last step of each chain calls the first again, so both loop.
 */
using UnityEngine;

public class resultLion : MonoBehaviour
{
	public enum anim
	{
		Banzai,
		Jump,
		Handclap,
		Moonsalto,
	}
	
	/// <summary>
	/// Starts as Banzai, so calling SetAnim(Banzai) on a fresh component returns at once without
	/// running init.
	/// </summary>
	anim m_anim = anim.Banzai;
	float m_animTime = 0;
	/// <summary>
	/// Resting local position of the sprite; every step except the rise in jump02 and moonsalto04,
	/// and the snaps to y 28, tweens to here.
	/// </summary>
	Vector3 m_basePosition = new Vector3( 0, -72, 0 );
	UISprite m_sprite;
	bool m_init = false;
	
	void Start() {
		if( !m_init ) init();
	}
	
	/// <summary>
	/// SetAnim can be called by another component before this object's Start runs, so the sprite
	/// lookup also runs on demand from there.
	/// </summary>
	void init() {
		m_sprite = (UISprite)(gameObject.GetComponent( "UISprite" ));
		
		m_init = true;
	}
	
	public void SetAnim( anim a ) {
		// Asking for the animation already playing does nothing, so a running tween chain is not
		// restarted.
		if( a == m_anim ) return;
		if( !m_init ) init();
		
		m_anim = a;
		m_animTime = 0;
		if( m_sprite != null )
			m_sprite.transform.localPosition = m_basePosition;
		// A one-frame tween to the base position is begun on the sprite before a new animation
		// starts.
		TweenPosition.Begin( m_sprite.gameObject, 1f / 30, m_basePosition );
		
		// Only the tween-driven poses need a kick-off here; Banzai and Handclap are picked up by
		// Update.
		switch( m_anim ) {
		case anim.Jump: jump00(); break;
		case anim.Moonsalto: moonsalto00(); break;
		}
	}
		
	// バンザイポーズループアニメ
	void UpdateBanzai() {
		// Wraps time into a 20/30 s cycle: frame a for the first 10/30 s, frame b after. For
		// example, 0.5 s stays 0.5, which is past 0.333, so frame b shows.
		m_animTime = m_animTime % (20f / 30);
		if( m_animTime < 10f / 30 ) {
			m_sprite.spriteName = "result00_cl00a";
		} else {
			m_sprite.spriteName = "result00_cl00b";
		}
	}
	
	// 飛ぶね
	void jump00() {
		// Jump chain: hold times are 4, 3, 6, 5, 1, 3 and 4 thirtieths of a second, 26/30 s per
		// loop. Tweens to the unchanged base position serve only as timers.
		m_sprite.spriteName = "result00_cl00a";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 4f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump01();
		};
	}
	
	void jump01() {
		m_sprite.spriteName = "result00_cl00c";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 3f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump02();
		};
	}
	
	void jump02() {
		m_sprite.spriteName = "result00_cl00d";
		// The one real movement of the jump: rises from y -72 to -32 over 6/30 s, and jump03
		// brings it back down.
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 6f / 30, new Vector3( 0, -32, 0 ) );
		tp.onFinished += delegate(UITweener sender) {
			jump03();
		};
	}
	
	void jump03() {
		m_sprite.spriteName = "result00_cl00d";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 5f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump04();
		};
	}
	
	void jump04() {
		m_sprite.spriteName = "result00_cl00d";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 1f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump05();
		};
	}
	
	void jump05() {
		m_sprite.spriteName = "result00_cl00c";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 3f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump06();
		};
	}
	
	void jump06() {
		m_sprite.spriteName = "result00_cl00a";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 4f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			jump00();
		};
	}

	// 拍手ループアニメ
	void UpdateHandclap() {
		// Twice the speed of Banzai: a 10/30 s cycle, with frame b for 5/30 s and then frame e.
		m_animTime = m_animTime % (10f / 30);
		if( m_animTime < 5f / 30 ) {
			m_sprite.spriteName = "result00_cl00b";
		} else {
			m_sprite.spriteName = "result00_cl00e";
		}
	}
	
	// ムーンサルト
	void moonsalto00() {
		// Moonsalto chain: hold times are 9, 4, 2, 2, 4, 7, 2 and 7 thirtieths, 37/30 s per loop.
		m_sprite.spriteName = "result00_cl00f";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 9f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto01();
		};
	}
	
	void moonsalto01() {
		m_sprite.spriteName = "result00_cl00c";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 4f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto02();
		};
	}
		
	void moonsalto02() {
		m_sprite.spriteName = "result00_cl00g";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 2f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto03();
		};
	}
	
	void moonsalto03() {
		m_sprite.spriteName = "result00_cl00h";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 2f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto04();
		};
	}
	
	void moonsalto04() {
		m_sprite.spriteName = "result00_cl00i";
		// Snaps to y 28 and flies up to 108, the top of the flip.
		m_sprite.transform.localPosition = new Vector3( 0, 28, 0 );
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 4f / 30, new Vector3( 0, 108, 0 ) );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto05();
		};
	}
		
	void moonsalto05() {
		m_sprite.spriteName = "result00_cl00j";
		// Snaps back to y 28 rather than falling from 108, then drops to the base over 7/30 s.
		m_sprite.transform.localPosition = new Vector3( 0, 28, 0 );
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 7f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto06();
		};
	}
		
	void moonsalto06() {
		m_sprite.spriteName = "result00_cl00c";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 2f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto07();
		};
	}
		
	void moonsalto07() {
		m_sprite.spriteName = "result00_cl00f";
		TweenPosition tp = TweenPosition.Begin( m_sprite.gameObject, 7f / 30, m_basePosition );
		tp.onFinished += delegate(UITweener sender) {
			moonsalto00();
		};
	}

	void Update()
	{
		// Time runs in every pose, but only the two frame-loop poses read it; SetAnim resets it to
		// zero.
		m_animTime += Time.deltaTime;
		switch( m_anim ) {
		case anim.Banzai: UpdateBanzai(); break;
		case anim.Handclap: UpdateHandclap(); break;
		}
	}
}
