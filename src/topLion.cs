/*
 * Loops a sprite animation: a timer wrapped to a 2.133-second cycle picks the last keyframe whose
 * start has passed, then applies that keyframe's sprite suffix and pixel offset around the base
 * position 144, -40.
 */
using UnityEngine;

public class topLion : MonoBehaviour 
{
	class lionData
	{
		public float startframe;
		public string spriteid;
		public int x;
		public int y;

		public lionData( float start, string sprite, int vx, int vy )
		{
			startframe = start;
			spriteid = sprite;
			x = vx;
			y = vy;
		}
	}
	private readonly lionData[] lion = {
		new lionData( 0f, "a", 0, 0 ),
		new lionData( 0.8333333f, "b", 0, 0 ),
		new lionData( 0.9000000f, "c", 0, 0 ),
		new lionData( 0.96666664f, "d", 0, 0 ),
		new lionData( 1.0333333f, "e", 1, 4 ),
		new lionData( 1.1000000f, "e", 0, 0 ),
		new lionData( 1.9000000f, "d", 0, 0 ),
		new lionData( 1.9666667f, "c", 0, 0 ),
		new lionData( 2.0333333f, "b", 0, 0 ),
		new lionData( 2.1000000f, "a", 3, 4 ),
	};
	const float ANIMATION_TIME = 2.1333334f;

	private UISprite m_sprite;
	private float m_animeTimer = 0f;

	void Start ()
	{
		m_sprite = gameObject.GetComponent( "UISprite" ) as UISprite;
	}

	void Update ()
	{
		m_animeTimer += Time.deltaTime;
		// The loop handles frames longer than a cycle; a timer of 2.2 becomes about 0.067, which
		// shows keyframe a.
		while( m_animeTimer >= ANIMATION_TIME ) {
			m_animeTimer -= ANIMATION_TIME;
		}

		// 再生フレームに対応するキャラクターを引く
		lionData lastdata = lion[0];
		// Keyframes must stay sorted by startframe, since the search stops at the first later one.
		foreach( lionData data in lion ) {
			if( data.startframe > m_animeTimer ) break;
			lastdata = data;
		}

		m_sprite.spriteName = string.Format( "top00_camelion00{0}", lastdata.spriteid );
		m_sprite.transform.localPosition = new Vector3( 144 + lastdata.x, -40 + lastdata.y, 0f );
	}
}
