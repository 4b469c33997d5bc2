/*
 * Countdown shown as a blinking sprite that calls onTime once on reaching zero; a time of zero
 * means idle.
 */
using UnityEngine;

public class droptimer : MonoBehaviour {
	public delegate void OnTime( GameObject obj );
	/// <summary>
	/// The default no-op lets Update invoke onTime without a null check.
	/// </summary>
	public OnTime onTime = delegate( GameObject a ){
		return;
	};

	private UISprite m_sprite;
	private float m_time;
	private bool m_running = true;

	void Start () {
		m_sprite = this.gameObject.GetComponent<UISprite>();
		m_sprite.alpha = 0f;
	}

	public float DropTime{
		get{
			return m_time;
		}
	}

	public void SetRun( float time ){
		m_time = time;
		m_running = true;
	}

	public void Stop(){
		m_running = false;
	}

	public bool IsRunning{
		get{
			if( m_time == 0f ){
				return false;
			}
			return m_running;
		}
	}

	private void SetBlink(){
		if( m_time < 2.0f ){
			// Triangle wave with a 1 s period from 5 s down to 2 s and a 0.5 s period below 2 s;
			// t=4.5 gives alpha 1 and t=4.0 gives 0.
			m_sprite.alpha = Mathf.Abs ( ( (m_time+0.25f) % 0.5f ) * 4f - 1f );
		}else{
			m_sprite.alpha = Mathf.Abs ( ( (m_time+0.5f) % 1f ) * 2f - 1f );
		}
	}

	void Update () {	
		if( m_time == 0f ){
			return;
		}

		if( ! m_running ){
			m_sprite.alpha = 0f;
			return;
		}
		
		m_time -= Time.deltaTime;
		if( m_time <= 0f ){
			// Clamped to zero so the early return at the top stops later calls.
			m_time = 0f;
			onTime( this.gameObject );
		}

		if( m_time < 2f && m_time > 0f ){
			photo.Vibration = true;
		}

		if( m_time < 5f && m_time > 0f ){
			SetBlink();
		}else{
			m_sprite.alpha = 0f;
		}
	}
}
