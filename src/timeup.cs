/*
 * Time-up banner kept hidden until PopUp, which plays a sound and runs a chain of scale tweens,
 * each started from the previous tween's onFinished, ending by raising onFinished.
 */
using UnityEngine;

public class timeup : MonoBehaviour
{
	public delegate void OnFinished();
	/// <summary>
	/// The empty default delegate lets popup03 raise the event with no subscribers.
	/// </summary>
	public event OnFinished onFinished = delegate () { };

	UISprite m_sprite;
	const float IMAGE_WIDTH = 544f;
	const float IMAGE_HEIGHT = 112f;


    void Start()
	{
		m_sprite = gameObject.GetComponent("UISprite") as UISprite;
		m_sprite.alpha = 0f;
	}

	public void PopUp()
	{
		LionAudio.PlaySE("game_end");

		m_sprite.alpha = 1f;
		// Starts as a flat strip twice as wide with zero height, then overshoots to 80% width and
		// 140% height in 0.3 seconds.
		m_sprite.transform.localScale = new Vector3(IMAGE_WIDTH * 2f, 0f, 1f);

		Vector3 scale = new Vector3(IMAGE_WIDTH * 0.8f, IMAGE_HEIGHT * 1.4f, 1f);
		TweenScale ts = TweenScale.Begin(m_sprite.gameObject, 0.3f, scale);
		ts.onFinished += delegate ( UITweener sender )
		{
			popup01();
		};
	}

	void popup01()
	{
		Vector3 scale = new Vector3(IMAGE_WIDTH, IMAGE_HEIGHT, 1f);
		TweenScale ts = TweenScale.Begin(m_sprite.gameObject, 0.1f, scale);
		ts.onFinished += delegate ( UITweener sender )
		{
			popup02();
		};
	}

	void popup02()
	{
		Vector3 scale = new Vector3(IMAGE_WIDTH * 0.9f, IMAGE_HEIGHT * 1.2f, 1f);
		TweenScale ts = TweenScale.Begin(m_sprite.gameObject, 0.1f, scale);
		ts.onFinished += delegate ( UITweener sender )
		{
			popup03();
		};
	}

	/// <summary>
	/// Final settle to 544x112 after the 90% by 120% bounce of popup02.
	/// </summary>
	void popup03()
	{
		Vector3 scale = new Vector3(IMAGE_WIDTH, IMAGE_HEIGHT, 1f);
		TweenScale ts = TweenScale.Begin(m_sprite.gameObject, 1f / 6f, scale);
		ts.onFinished += delegate ( UITweener sender )
		{
			onFinished();
		};
	}

    void Update()
    {
    }
}
