/*
 * Floating per-cell score popup, reused from the gameObjectManager pool. Init reads the child
 * sprites, sets the digit sprites, parents and places the popup, hides everything and arms a short
 * delay. Update then walks the phase enum: after the delay the number rises and fades in, then
 * drops back and credits the points; the fever badge pops on the next frame; after half a second
 * the object deactivates itself, which frees it for reuse. Tween callbacks chain the number and
 * badge steps.
 */
using UnityEngine;

public class cellpoint : MonoBehaviour {
	/// <summary>
	/// Order matters because Update advances with m_phase++; stepping past WAIT_DESTROY lands on an
	/// unnamed value that the default case ignores.
	/// </summary>
	enum phase
	{
		WAIT,
		BONUS_START,
		WAIT_DESTROY
	}

	private UISprite m_num1;
	private UISprite m_num2;
	private UISprite m_num3;
	private UISprite m_num4;
	private UISprite m_bonus;
	private UISprite m_balloon;

	private GameObject m_nums;

	private bool m_fever;
	private int m_point;

	private float m_wait;
	private phase m_phase;

	void Start () {
	}

	/// <summary>
	/// Reactivates a pooled instance; Init must still follow to set its content.
	/// </summary>
	public void Reset(){
		this.gameObject.SetActive (true);
	}

	public void Init( GameObject parent, int point, Vector3 pos, bool fever ){

		int sptr = 0;
		// Splits point into four digits, from n3 (thousands) down to n0 (ones): 1234 gives n3=1,
		// n2=2, n1=3, n0=4. m_num1 shows n0 and m_num4 shows n3.
		int n3 = point/1000;
		sptr += (n3*1000);
		int n2 = (point-sptr)/100;
		sptr += (n2*100);
		int n1 = (point-sptr)/10;
		sptr += (n1*10);
		int n0 = point-sptr;

		m_fever = fever;
		m_point = point;

		m_nums = this.transform.Find ("CellPointNum").gameObject;
		m_num1 = this.transform.Find ("CellPointNum/SpriteCellPointNum1").GetComponent<UISprite>();
		m_num2 = this.transform.Find ("CellPointNum/SpriteCellPointNum2").GetComponent<UISprite>();
		m_num3 = this.transform.Find ("CellPointNum/SpriteCellPointNum3").GetComponent<UISprite>();
		m_num4 = this.transform.Find ("CellPointNum/SpriteCellPointNum4").GetComponent<UISprite>();

		m_bonus = this.transform.Find ("SpriteCellPointFever").GetComponent<UISprite>();
		m_balloon = this.transform.Find ("SpriteCellPointBalloon").GetComponent<UISprite>();

		m_num1.depth = 200;
		m_num2.depth = 200;
		m_num3.depth = 200;
		m_num4.depth = 200;
		m_bonus.depth = 200;
		m_balloon.depth = 200;

		// Font set 02 is used in fever, 01 otherwise.
		int n = fever ? 2 : 1;
		string pointSpriteName00 = string.Format ("game00_point_font0{0}_{1}", n, n0 );
		string pointSpriteName01 = string.Format ("game00_point_font0{0}_{1}", n, n1 );
		string pointSpriteName02 = string.Format ("game00_point_font0{0}_{1}", n, n2 );
		string pointSpriteName03 = string.Format ("game00_point_font0{0}_{1}", n, n3 );
		
		m_num1.spriteName = pointSpriteName00;
		m_num2.spriteName = pointSpriteName01;
		m_num3.spriteName = pointSpriteName02;
		m_num4.spriteName = pointSpriteName03;

		this.transform.parent = parent.transform;
		this.transform.localPosition = pos;
		this.transform.localScale = new Vector3( 1f, 1f, 1f );

		// With four digits, m_num1 sits at x 37.5 and m_num4 at -37.5, so the ones digit is on the
		// right; below 1000 the prefab's x values are kept.
		if( m_point >= 1000 ){
			//4桁の数字を左にずらす
			Vector3 v;
			v = m_num1.transform.localPosition;
			v.x = 37.5f;
			m_num1.transform.localPosition = v;
			v = m_num2.transform.localPosition;
			v.x = 12.5f;
			m_num2.transform.localPosition = v;
			v = m_num3.transform.localPosition;
			v.x = -12.5f;
			m_num3.transform.localPosition = v;
			v = m_num4.transform.localPosition;
			v.x = -37.5f;
			m_num4.transform.localPosition = v;
		}

		m_num1.alpha = 0f;
		m_num2.alpha = 0f;
		m_num3.alpha = 0f;
		m_num4.alpha = 0f;
		m_bonus.alpha = 0f;
		m_balloon.alpha = 0f;

		// Ten frames at 60 fps before the number appears; m_wait must be positive, or WAIT never
		// advances.
		m_wait = 10f / 60;
		m_phase = phase.WAIT;
	}

	private void SetTweenNum00(){
		Vector3 v = m_nums.transform.localPosition;
		v.y = 40f;
		TweenPosition tp = TweenPosition.Begin( m_nums.gameObject, 4f / 30, v );
		tp.onFinished += (UITweener sender) => {
			SetTweenNum01();
		};
		TweenAlpha.Begin( m_num1.gameObject, 4f / 30, 1f );
		TweenAlpha.Begin( m_num2.gameObject, 4f / 30, 1f );
		TweenAlpha.Begin( m_num3.gameObject, 4f / 30, 1f );
		// Below 1000 the thousands digit is never faded in, so it stays hidden.
		if( m_point >= 1000 ){
			TweenAlpha.Begin( m_num4.gameObject, 4f / 30, 1f );
		}
		if( m_fever ){
			m_balloon.alpha = 1f;
			m_balloon.transform.localScale = new Vector3(0f, 0f, 0f );
			// The fever balloon grows from 0 to 256 over 8/30 s, then fades out while growing to
			// 384.
			TweenScale ts = TweenScale.Begin( m_balloon.gameObject, 8f / 30, new Vector3(256f, 256f, 0f ) );
			ts.onFinished += (UITweener sender) => {
				TweenAlpha.Begin( m_balloon.gameObject, 4f / 30, 0f );
				TweenScale.Begin( m_balloon.gameObject, 4f / 30, new Vector3(384f, 384f, 0f ) );
			};
		}
	}
	
	private void SetTweenNum01(){
		Vector3 v = m_nums.transform.localPosition;
		v.y = 0f;
		TweenPosition.Begin( m_nums.gameObject, 4f / 30, v );

		// Runs when the rise finishes, so the Point object receives the points about 4/30 s after
		// the number appears, doubled in fever.
		point p = GameObject.Find ("Point").GetComponent<point> ();
		p.AddPoint( m_point * (m_fever?2:1) );
	}

	private void SetTweenBonus00(){
		m_bonus.alpha = 1f;
		m_bonus.transform.localScale = Vector3.zero;
		Vector3 sc = new Vector3(128f, 96f, 0f );
		TweenScale ts = TweenScale.Begin( m_bonus.gameObject, 4f / 30, sc );
		ts.onFinished += (UITweener sender) => {
			SetTweenBonus01();
		};
	}

	private void SetTweenBonus01(){
		Vector3 sc = new Vector3(64f, 48f, 0f );
		TweenScale.Begin( m_bonus.gameObject, 4f / 30, sc );
	}

	void Update () {
		switch( m_phase ){
		case phase.WAIT:
			if( m_wait > 0 ){
				m_wait -= Time.deltaTime;
				if( m_wait <= 0f ){
					m_wait = 0f;
					m_phase ++;
					SetTweenNum00 ();
				}
			}
			break;
		case phase.BONUS_START:	//部分ボーナスで得点を数え終えた時に行う画面演出
			// The half-second lifetime starts the frame after the number tween begins, in both
			// fever and normal play.
			m_wait = 0.5f;
			m_phase ++;
			if( m_fever ){
				SetTweenBonus00();
			}
			break;
		case phase.WAIT_DESTROY:
			if( m_wait > 0 ){
				m_wait -= Time.deltaTime;
				if( m_wait <= 0f ){
					m_wait = 0f;
					m_phase ++;
					// Deactivating rather than destroying lets CreateCellPoint find this instance
					// again through activeSelf.
					this.gameObject.SetActive(false);
				}
			}
			break;
		default:
			break;
		}
	}
}
