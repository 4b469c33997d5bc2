/*
 * Gives a button a press effect: while pressed, its first child UISprite tweens to offset (5,-5,0)
 * over 0.05 seconds with ease-in-out, then back to zero on release.
 */
using UnityEngine;

public class buttonEffectPush : MonoBehaviour {
	
	UISprite tweenTarget;
	
	Vector3 	m_dropPos;
	float		m_duration = 0.05f;
	
	void Start () {
		Init();
	}
	
	void	Init(){
		if( tweenTarget == null ){
			tweenTarget = GetComponentInChildren< UISprite >();
		}
		
		m_dropPos	 = new Vector3( 5, -5, 0 );
	}
	
	void OnPress (bool isPressed) {
		if (enabled) {
			TweenPosition.Begin (tweenTarget.gameObject, m_duration, isPressed ? m_dropPos : Vector3.zero).method = UITweener.Method.EaseInOut;
		}
	}
}
