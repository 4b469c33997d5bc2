/*
 * Controls one board piece through a status state machine. Init places it on its cell through
 * board.Cell2Position and must run before the first Update, because it sets m_sprite and m_board.
 * FirstDrop and Drop start a gravity fall that Update moves forward through UpdateDrop until the
 * piece reaches its cell, plays a squash tween and goes back to User. FadeOut grows and fades the
 * piece until it becomes Destroyed. Update also cycles the animation frames of kinds 98 and 99 and
 * shakes idle pieces while the static Vibration flag is set, so one flag shakes every instance
 * together.
 */
using UnityEngine;

public class photo : MonoBehaviour
{
	public enum PhotoStatus
	{
		FirstDrop,
		Drop,
		User,
		FadeOut,
		Destroyed
	}

	private int m_cellX;
	private int m_cellY;
	private board m_board;
	private UISprite m_sprite;
	private int m_wait;
	private int m_kindNo;
	private bool m_selectedFrame;
	private float m_dropspeed;
	private bool m_fever;
	/// <summary>
	/// Each frame adds this to m_dropspeed, scaled by 60 * deltaTime, so speed grows by 0.8 per
	/// 1/60-second frame regardless of frame rate.
	/// </summary>
	private const float C_DROP_G = 0.8f;
	private int m_feverKindNoMax;
	private int m_feverKindNo;
	private float m_feverTimer;
	/// <summary>
	/// Shared by all pieces; each instance keeps its own copy in m_feverBlink and rebuilds its
	/// sprite name only when the two differ.
	/// </summary>
	private static bool s_feverBlink = false;
	private bool m_feverBlink;
	private float m_scale = 1.0f;
	private PhotoStatus m_status = PhotoStatus.User;
	private float PHOTO_WIDTH = 128f;
	private float PHOTO_HEIGHT = 128f;
	private bool m_feverRunning = true;
	private int m_vibrationOffX = 0;
	private int m_vibrationOffY = 0;
	private bool m_dropSound;
	private static bool s_vibration;
	private static int s_vibrationTimer;

	public static bool FeverBlinkState
	{
		set { s_feverBlink = value; }
	}

	public static bool Vibration
	{
		get { return s_vibration; }
		set { s_vibration = value; }
	}

	public int CellX
	{
		get { return m_cellX; }
		set { m_cellX = value; }
	}

	public int CellY
	{
		get { return m_cellY; }
		set { m_cellY = value; }
	}

	public PhotoStatus status
	{
		get { return m_status; }
	}

	public int KindNo
	{
		get { return m_kindNo; }
	}

	public int FeverKindNo
	{
		get { return m_feverKindNo; }
		set { m_feverKindNo = value; SetSpriteName(); }
	}

	public bool FeverRunning
	{
		set { m_feverRunning = value; }
	}

	/// <summary>
	/// The counter cycles 0, 1, 0, 1; idle pieces shake only when it is 0, so they jitter on every
	/// other call.
	/// </summary>
	public static void VibrationTimerUpdate()
	{
		s_vibrationTimer++;
		if (s_vibrationTimer > 1)
		{
			s_vibrationTimer = 0;
		}
	}

	public bool SelectedFrame
	{
		get { return m_selectedFrame; }
		// The equality guard stops a repeated set from raising the depth by 5 twice. On select the
		// piece is re-centred and drawn 5 higher while it pops from 1.3x to normal size over 8/60
		// s; the tween's finish puts the depth back. Deselecting only swaps the sprite.
		set {
			if (m_selectedFrame != value)
			{
				//プライオリティを出来るだけ変えないようにしていたがMask対応でしかたなく
				m_selectedFrame = value;
				SetSpriteName();
				if (m_selectedFrame)
				{
					SetPivotCenter();
					m_sprite.depth += 5;
					gameObject.transform.localScale = new Vector3(PHOTO_WIDTH * 1.3f, PHOTO_HEIGHT * 1.3f, 0.0f);
					TweenScale tween = TweenScale.Begin(gameObject, 8.0f / 60, new Vector3(PHOTO_WIDTH, PHOTO_HEIGHT, 0));
					tween.onFinished += (UITweener sender) =>
					{
						m_sprite.depth -= 5;
					};
				}
			}
		}
	}

	public bool Fever
	{
		set { m_fever = value; SetSpriteName(); }
	}

	private void Start()
	{
	}

	/// <summary>
	/// Destroys leftover rotation and scale tweens so that a reused object does not carry on an old
	/// animation. It then clears selection, scale, wait and fever state, but it does not move the
	/// piece or change its alpha.
	/// </summary>
	public void Reset()
	{
		gameObject.SetActive(true);
		TweenRotation rotation = GetComponent<TweenRotation>();
		if (rotation != null)
		{
			Destroy(rotation);
		}
		TweenScale scale = GetComponent<TweenScale>();
		if (scale != null)
		{
			Destroy(scale);
		}
		m_status = PhotoStatus.User;
		Start();
		m_selectedFrame = false;
		m_scale = 1.0f;
		m_wait = 0;
		m_fever = false;
		m_feverKindNoMax = 0;
		m_feverKindNo = 0;
		m_feverRunning = true;
		m_feverTimer = 0.0f;
		m_feverBlink = false;
	}

	/// <summary>
	/// Size sets both width and height, and the scale becomes size * m_scale. A size of 100
	/// therefore gives a 100x100 piece at the start cell.
	/// </summary>
	public void Init( board b, System.Random rnd, GameObject parent,
		int kindno, int cellx, int celly, int size, bool fever, int kindNoMax )
	{
		PHOTO_WIDTH = PHOTO_HEIGHT = size;
		m_sprite = (UISprite)GetComponent( "UISprite" );
		m_sprite.depth = 150;

		m_board = b;
		m_kindNo = kindno;
		m_wait = 0;
		m_fever = fever;
		m_feverKindNoMax = kindNoMax;
		m_feverKindNo = 0;

		transform.parent = parent.transform;
		SetSpriteName();
		m_cellX = cellx;
		m_cellY = celly;
		m_vibrationOffX = 0;
		m_vibrationOffY = 0;
		transform.localPosition = m_board.Cell2Position( m_cellX, m_cellY );
		transform.localScale = new Vector3( PHOTO_WIDTH * m_scale, PHOTO_HEIGHT * m_scale, 0 );
		transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The piece starts at half size and grows to double size while alpha tweens to 0 over 7/30 s.
	/// Status becomes Destroyed only when the scale tween ends, and Update does nothing while the
	/// status is FadeOut.
	/// </summary>
	public void FadeOut( bool fever )
	{
		m_scale = 1.0f;
		m_status = PhotoStatus.FadeOut;
		transform.localScale = new Vector3( PHOTO_WIDTH * 0.5f, PHOTO_HEIGHT * 0.5f, 1.0f );
		TweenScale tween = TweenScale.Begin(gameObject, 7.0f / 30, new Vector3( PHOTO_WIDTH * 2.0f, PHOTO_HEIGHT * 2.0f, 1.0f ) );
		tween.onFinished += (UITweener sender) =>
		{
			m_status = PhotoStatus.Destroyed;
		};
		TweenAlpha.Begin(gameObject, 7.0f / 30, 0.0f);
		m_sprite.depth += 5;
		if(fever)
		{
			TweenRotation.Begin(gameObject, 7.0f / 30, Quaternion.AngleAxis(-179f,new Vector3(0,0,1)));
		}
	}

	/// <summary>
	/// Places the piece invisibly 6 + upper_cy cell heights above row 0 of its column. For example,
	/// upper_cy = 2 gives 8 cells above. It then waits for `wait` Update calls before falling.
	/// </summary>
	public void FirstDrop( int wait, int upper_cy, bool dropsound )
	{
		m_dropSound = dropsound;
		m_wait = wait;
		Vector3 wk = m_board.Cell2Position( m_cellX, 0 );
		wk.y += m_board.CellSize.y * ( 6 + upper_cy );
		transform.localPosition = wk;
		m_dropspeed = 2.0f;
		m_sprite.alpha = 0.0f;
		m_status = PhotoStatus.FirstDrop;
	}

	/// <summary>
	/// A piece that is already falling is left alone, so its speed is not reset in mid-fall.
	/// </summary>
	public void Drop( bool dropsound )
	{
		m_dropSound = dropsound;
		if( m_status != PhotoStatus.Drop && m_status != PhotoStatus.FirstDrop )
		{
			m_dropspeed = 2.0f;
			m_status = PhotoStatus.Drop;
		}
	}

	/// <summary>
	/// Changing the pivot moves the anchor point, so the position is snapped back to the cell
	/// centre.
	/// </summary>
	private void SetPivotCenter()
	{
		m_sprite.pivot = UIWidget.Pivot.Center;
		Vector3 wk = m_board.Cell2Position(m_cellX, m_cellY);
		m_sprite.transform.localPosition = wk;
	}

	/// <summary>
	/// m_wait counts frames, not seconds. At 60 fps the speed goes from 2.0 to 2.8 on the first
	/// frame, and the piece moves 2.8 units down.
	/// </summary>
	private void UpdateDrop()
	{
		if( m_wait > 0 )
		{
			m_wait--;
		}
		else
		{
			Vector3 new_pos = m_board.Cell2Position( m_cellX, m_cellY );
			Vector3 wk = transform.localPosition;
			m_dropspeed += C_DROP_G * 60 *Time.deltaTime;
			wk.y -= m_dropspeed * 60 *Time.deltaTime;
			if(wk.y<520 )
			{
				m_sprite.alpha = 1.0f;
			}

			// The piece has landed once it reaches or passes the target y. It is then clamped onto
			// new_pos, so an overshoot never shows.
			if( new_pos.y >= wk.y )
			{
				if (m_kindNo >= 98)
				{
					LionAudio.PlaySE("fever_drop");
				}
				else if (m_dropSound)
				{
					LionAudio.PlaySE("photo_drop");
				}
				// Switching to a bottom pivot and moving down by half the height keeps the squash
				// anchored to the cell bottom. The height halves and then tweens back over 8/60 s,
				// and the piece is re-centred when the tween finishes.
				if( m_sprite.pivot == UIWidget.Pivot.Center )
				{
					m_sprite.pivot = UIWidget.Pivot.Bottom;
					new_pos.y = new_pos.y - PHOTO_HEIGHT * m_scale / 2;
					m_sprite.transform.localPosition = new_pos;
				}
				m_sprite.transform.localScale = new Vector3(PHOTO_WIDTH*m_scale, PHOTO_HEIGHT*m_scale / 2, 1.0f);
				TweenScale tween = TweenScale.Begin(gameObject, 8.0f / 60, new Vector3(PHOTO_WIDTH*m_scale, PHOTO_HEIGHT*m_scale, 1.0f));
				// This is read before the status is set to User, so only landings that began with
				// FirstDrop call SequenceSelectAllOK.
				bool selectAll = m_status == PhotoStatus.FirstDrop;
				tween.onFinished += (UITweener sender) =>
				{
					SetPivotCenter();
					if (selectAll)
					{
						m_board.SequenceSelectAllOK();
					}
				};
				m_status = PhotoStatus.User;
				transform.localPosition = new_pos;
			}
			else
			{
				transform.localPosition = wk;
			}
		}
	}

	private void Update()
	{
		// Kind 99 advances one frame every 0.1 s, and only while fever is running. With
		// m_feverKindNoMax = 3 it shows 0, 1, 2, 0. Kind 98 alternates between 0 and 1 every 0.2 s
		// whether or not fever is running.
		if (m_feverRunning && m_kindNo == 99)
		{
			m_feverTimer += Time.deltaTime;
			if (m_feverTimer >= 0.1f)
			{
				m_feverTimer = 0.0f;
				m_feverKindNo++;
				if (m_feverKindNo >= m_feverKindNoMax)
				{
					m_feverKindNo = 0;
				}
				SetSpriteName();
			}
		}
		else if (m_kindNo == 98)
		{
			m_feverTimer += Time.deltaTime;
			if (m_feverTimer >= 0.2f)
			{
				m_feverTimer = 0.0f;
				m_feverKindNo++;
				if (m_feverKindNo >= 2)
				{
					m_feverKindNo = 0;
				}
				SetSpriteName();
			}
		}
		if (s_feverBlink != m_feverBlink)
		{
			m_feverBlink = s_feverBlink;
			SetSpriteName();
		}

		switch( m_status )
		{
		case PhotoStatus.FirstDrop:
		case PhotoStatus.Drop:
			UpdateDrop();
			break;

		case PhotoStatus.User:
			// Pieces still on a bottom pivot are in their landing tween, so they skip the shake.
			if( m_sprite.pivot != UIWidget.Pivot.Center )
			{
				break;
			}
			if (s_vibration && s_vibrationTimer == 0)
			{
				Vector3 wk = m_board.Cell2Position(m_cellX, m_cellY);
				// Next(5) - 2 gives an offset from -2 to 2 on each axis. When Vibration turns off,
				// the next frame snaps the piece back to its cell once.
				m_vibrationOffX = m_board.Rand.Next(5) - 2;
				m_vibrationOffY = m_board.Rand.Next(5) - 2;
				wk.x += m_vibrationOffX;
				wk.y += m_vibrationOffY;
				transform.localPosition = wk;
			}
			else if(!s_vibration && (m_vibrationOffX != 0 || m_vibrationOffY != 0))
			{
				m_vibrationOffX = 0;
				m_vibrationOffY = 0;
				Vector3 wk = m_board.Cell2Position(m_cellX, m_cellY);
				transform.localPosition = wk;
			}
			break;

		case PhotoStatus.FadeOut:
			break;
		}
	}

	private void SetSpriteName()
	{
		// The blink letter is used only while m_fever is set, and a selected frame takes
		// precedence over blink.
		bool fBlink = m_fever ? m_feverBlink : false;

		if (m_kindNo == 99)
		{
			m_sprite.spriteName = string.Format( "p{0:00}{1}", m_feverKindNo, m_selectedFrame ? "e" : ( fBlink ? "f" : "d" ) );
		}
		else if (m_kindNo == 98)
		{
			if (m_feverKindNo == 0)
			{
				m_sprite.spriteName = string.Format( "p10{1}", m_kindNo, m_selectedFrame ? "b" : ( fBlink ? "c" : "a" ) );
			}
			else
			{
				m_sprite.spriteName = string.Format( "p10{1}", m_kindNo, m_selectedFrame ? "e" : ( fBlink ? "f" : "d" ) );
			}
		}
		else
		{
			m_sprite.spriteName = string.Format( "p{0:00}{1}", m_kindNo, m_selectedFrame ? "b" : ( fBlink ? "c" : "a" ) );
		}
	}
}
