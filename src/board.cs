/*
 * Runs one round of a pair-matching game on a Unity panel. Photos fill a grid, and the player taps
 * or drags across photos of one kind; releasing the pointer clears them two at a time for points.
 * Start builds the first grid and wires the ready, drop-timer and game-timer events. Selection
 * flows from the mouse handlers through Check into CheckClear, which scores pairs and then calls
 * DropAndFill to compact each column. Update counts down fever time and refills the board once the
 * drop timer sets the Drop phase. The shared clear count drives layout, kind count, scores and
 * timer length.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class board : MonoBehaviour {
	public GameObject photoPrefab;
	public GameObject cellpointPrefab;
	public GameObject celltimebonusPrefab;

	/// <summary>
	/// Every photo created on this board, whether falling, resting, fading or destroyed; CleanUp
	/// removes destroyed ones at the end of each Update.
	/// </summary>
	private List<photo> m_photos;
	private Vector2 m_boardOrigin = new Vector2 (0, 52);
	private Vector2 m_cellSize = new Vector2 (128, 128);

	private int m_cellCntX = 5;				// horizontal cell count
	private int m_cellCntY = 4;				// vertical
	private int m_kindCnt = 6;				// special photo cnt
	private int m_photoSize = 128;

	private System.Random m_rnd = new System.Random ();
	private MouseListener m_mouse;
	/// <summary>
	/// Screen pixels per design unit, set once in Start; MousePos2Cell scales cell sizes by it.
	/// </summary>
	private float m_mouseCellScale = 1.0f;
	private Vector2 m_mouseOffset = new Vector2 (0, 0);
	/// <summary>
	/// Kind under the pointer at mouse-down; a drag keeps selecting only photos of this kind and
	/// sets it to -1 on a mismatch.
	/// </summary>
	private int m_mouseDownPhotoKind = -1;

	/// <summary>
	/// Last cell a drag reached; null until a mouse-down lands on a photo, so a drag that begins
	/// elsewhere does nothing.
	/// </summary>
	private Cell m_mouseCellPos0;

	public enum GamePhase {
		Start,
		User,
		Drop,
		Pause,
		Finish,
		MoveToResult
	}

	public enum PhotoLayout {
		Layout4x5,
		Layout6x6,
	}

	public Vector2 BoardOrigin {
		get { return m_boardOrigin; }
	}

	public Vector2 CellSize {
		get { return m_cellSize; }
	}

	private droptimer m_dropTimer;

	private GamePhase m_phase = GamePhase.Start;
	public GamePhase Phase {
		get { return m_phase; }
		set { m_phase = value; }
	}

	public System.Random Rand {
		get { return m_rnd; }
	}

	private GameObject m_panel;
	/// <summary>
	/// Photos chosen in the current stroke, all of m_selectedKindNo, in selection order; CheckClear
	/// removes them in consecutive pairs.
	/// </summary>
	private List<photo> m_selectedCells = new List<photo> ();
	private int m_selectedKindNo = -1;

	/// <summary>
	/// Number of times the board has been emptied, capped at 100 by ClearCountUp.
	/// </summary>
	private int m_clearcount = 0;
	/// <summary>
	/// Timed refills since the board was last emptied, held at 3 at most and passed to LotteryBox.
	/// </summary>
	private int m_allClearFailedCount = 0;

	/// <summary>
	/// Pairs cleared in the current chain; it raises each pair's score and picks the combo sounds.
	/// </summary>
	private int m_seqSelectCnt = 0;
	/// <summary>
	/// Kind of the current chain, or -1 when no chain is set.
	/// </summary>
	private int m_seqSelectKind = -1;

	private fever m_fever;
	public enum FeverMode {
		None,
		Fever,
	}
	private FeverMode m_feverMode = FeverMode.None;			// fever mode
	private float m_feverGauge = 0;									// fever gauge 0.0 ~ 100.0
	private float m_feverTime = 0;									// fever elapsed time
	private bool m_feverSpecialPhoto = false;						// special Photo "fever" put false after put photo

	gameObjectManager m_objMgr;
	private lion m_lion;
	private textbox m_textbox;
	private int m_textboxMsgNo;
	private GameObject m_firstMessage;
	private time m_gameTimer;
	private GameObject m_pauseButton;

	/// <summary>
	/// Maps a cell to panel coordinates in a 640 by 960 space centred on zero. With origin (0,52)
	/// and size 128, cell (0,0) gives (-256, -364, 0).
	/// </summary>
	public Vector3 Cell2Position(int x, int y) {
		Vector3 pos;
		pos.x = m_boardOrigin.x + m_cellSize.x * x + m_cellSize.x / 2 - 320;
		pos.y = m_boardOrigin.y + m_cellSize.y * y + m_cellSize.y / 2 - 480;
		pos.z = 0;
		return pos;
	}

	private class Cell	{
		public int x;
		public int y;
	}

	private void CreateCellPoint(int point, int cx, int cy, bool fever) {
		cellpoint obj = m_objMgr.CreateCellPoint();
		obj.Init(m_panel, point, Cell2Position(cx, cy), fever);
	}

	private void CreateCellTimeBonus(int cx, int cy) {
		GameObject gameObj = (GameObject)Instantiate(celltimebonusPrefab);
		celltimebonus ctb = (celltimebonus)gameObj.GetComponent("celltimebonus");
		ctb.Init(m_panel, Cell2Position(cx, cy));
	}

	/// <summary>
	/// Each column waits five steps more than the one to its left, so cx 2 with wait 0 waits 15.
	/// upper_cy is the row the photo starts falling from.
	/// </summary>
	void CreatePhoto(int kindNo, int cx, int cy, int upper_cy, int wait, bool dropsound) {
		photo ps = m_objMgr.CreatePhoto();
		ps.Init(this, m_rnd, m_panel, kindNo, cx, cy, m_photoSize, m_feverMode == FeverMode.Fever, m_kindCnt);
		ps.FirstDrop(wait + 5 * cx + 5, upper_cy, dropsound);
		m_photos.Add(ps);
	}

	// Use this for initialization
	void Start () {
		m_objMgr = GetComponent (typeof(gameObjectManager)) as gameObjectManager;

		LionAudio.StopMainBgm ();
		m_panel = GameObject.Find ("Panel");

		m_photos = new List<photo>();

		// Asks the lottery for half the cells as pairs, 10 for the 5 by 4 grid, then draws one
		// kind per cell row by row.
		LotteryBox lb = new LotteryBox (m_rnd, (m_cellCntX * m_cellCntY) / 2, m_kindCnt, false, false, PhotoLayout.Layout4x5, 0);
		for(int cy=0; cy<m_cellCntY; cy++) {
			for(int cx=0; cx<m_cellCntX; cx++) {
				int index = lb.DrawLots();
				// Only photos in row 0 play the drop sound, which gives one sound per column.
				CreatePhoto(index, cx, cy, cy, 0, (cy == 0));
			}
		}

		// Fits the 640 by 960 design to the screen: screens taller than 3:2 scale by width, others
		// by height. A 1280 by 1920 screen is exactly 3:2, so it takes the height branch and gets
		// scale 2, which makes the offset (0, 104).
		if (Screen.height / (float)Screen.width > 3.0f / 2.0f) {		// wide
			m_mouseCellScale = Screen.width / 640f;
		}
		else {
			m_mouseCellScale = Screen.height / 960f;
		}
		m_mouseOffset.x = Screen.width / 2 + (m_boardOrigin.x - 320) * m_mouseCellScale;
		m_mouseOffset.y = Screen.height / 2 + (m_boardOrigin.y - 480) * m_mouseCellScale;

		m_mouse = new MouseListener ();
		m_mouse.onMouseUp += HandleMlonMouseUp;
		m_mouse.onMouseDown += HandleMlonMouseDown;
		m_mouse.onMouseDrag += HandleMlonMouseDrag;

		m_dropTimer = (droptimer)(GameObject.Find ("SpriteDropTimer").GetComponent ("droptimer"));
		// Only flips the phase; Update performs the refill on its next frame.
		m_dropTimer.onTime += delegate(GameObject sender) {
			m_phase = GamePhase.Drop;
			m_dropTimer.Stop ();
		};

		m_seqSelectCnt = 0;
		m_seqSelectKind = -1;

		readygo go = (readygo)(GameObject.Find ("ReadyGo").GetComponent ("readygo"));
		// Input stays ignored until this fires, because every mouse handler acts only in the User
		// phase.
		go.onGameStarted += delegate(GameObject sender) {
			m_phase = GamePhase.User;
			LionAudio.PlayMainBgm ("3NoWay");
			m_gameTimer.Running = true;
			m_pauseButton.SetActive (true);
		};

		m_fever = (fever)(GameObject.Find ("FeverGauge").GetComponent ("fever"));

		m_lion = (lion)(GameObject.Find ("SpriteLion").GetComponent ("lion"));
		m_textbox = (textbox)(GameObject.Find ("SpriteText").GetComponent ("textbox"));

		m_firstMessage = GameObject.Find ("SpriteFirstMessage");
		if (!SystemGlobals.UserGameFirst) {
			m_firstMessage.SetActive (false);
		}

		m_pauseButton = GameObject.Find ("PauseButton");
		m_pauseButton.SetActive (false);

		m_gameTimer = (time)(GameObject.Find ("SpriteTimeGauge").GetComponent ("time"));
		m_gameTimer.onTimeUp += delegate(GameObject sender) {
			TimeUp ();				// game over
		};
	}

	private void ScoreSave() {
		point pt = (point)(GameObject.Find ("Point").GetComponent ("point"));
		resultCalc.createResult (pt.Point);

		// Elapsed of System.Timers.Timer runs on a thread pool thread, so it only sets the phase.
		// Update then loads the result scene on the main thread about two seconds later.
		System.Timers.Timer timer = new System.Timers.Timer (2000);
		timer.Elapsed += (sender, e) => {
			m_phase = GamePhase.MoveToResult;
			timer.Stop ();
		};
		timer.Start ();
	}

	private void TimeUp() {
		// Scores any pending selection before Finish stops input and Update's game logic.
		CheckClear ();
		m_dropTimer.Stop ();
		m_phase = GamePhase.Finish;
		photo.Vibration = false;
		timeup to = (timeup)(GameObject.Find ("SpriteTimeUp").GetComponent ("timeup"));
		to.onFinished += delegate
		{
			ScoreSave();
		};
		to.PopUp ();
	}

	/// <summary>
	/// Returns null outside the grid. In drag mode only a diamond around each cell centre counts:
	/// at scale 1 the offsets from the centre must sum to at most 256/3.5, about 73, so a drag
	/// across a cell corner doesn't pick up diagonal neighbours.
	/// </summary>
	private Cell MousePos2Cell (Vector2 mousePos, bool dragmode) {
		int mx = (int)(mousePos.x - m_mouseOffset.x);
		int my = (int)(mousePos.y - m_mouseOffset.y);
		if (mx < 0 || mx >= m_cellSize.x * m_cellCntX * m_mouseCellScale || my < 0 || my >= m_cellSize.y * m_cellCntY * m_mouseCellScale)
			return null;
		Cell res = new Cell ();
		res.x = (int)(mx / (m_cellSize.x * m_mouseCellScale));
		res.y = (int)(my / (m_cellSize.y * m_mouseCellScale));

		if (dragmode) {
			int dx = (int)(Mathf.Abs (mx % (m_cellSize.x * m_mouseCellScale) - m_cellSize.x * m_mouseCellScale / 2));
			int dy = (int)(Mathf.Abs (my % (m_cellSize.y * m_mouseCellScale) - m_cellSize.y * m_mouseCellScale / 2));
			if (dx + dy > (m_cellSize.x + m_cellSize.y) * m_mouseCellScale / 3.5f)
				return null;
		}
		return res;
	}

	void HandleMlonMouseDrag (object sender, System.EventArgs e)
	{
		if (m_phase != GamePhase.User)
			return;
		MouseListener listener = (MouseListener)sender;
		Cell currentCellPos = MousePos2Cell(listener.CurrentPos, true);
		if (currentCellPos == null)
			return;
		if (m_mouseCellPos0 == null) {
			return;
		}
		Cell p0 = m_mouseCellPos0;
		// Saved before the loop so the next drag event continues from here even if the loop
		// returns early.
		m_mouseCellPos0 = currentCellPos;
		int dx = currentCellPos.x - p0.x;
		int dy = currentCellPos.y - p0.y;
		bool soundOn = true;
		// Visits each cell on the line from the previous cell to the current one, so a fast drag
		// skips none. From (0,0) to (2,1), max is 2, and integer division gives (1,0) and then
		// (2,1).
		int max = Mathf.Max (Mathf.Abs (dx), Mathf.Abs (dy));
		Cell 処理するcellPos = new Cell ();
		for (int i = 0; i < max; i++) {
			処理するcellPos.x = p0.x + dx * (i + 1) / max;
			処理するcellPos.y = p0.y + dy * (i + 1) / max;
			photo p = GetPhoto (処理するcellPos);
			if (p == null)
				continue;
			// Another kind ends this drag step and forgets the remembered kind.
			if (m_mouseDownPhotoKind != p.KindNo) {
				m_mouseDownPhotoKind = -1;
				return;
			}
			// At most one select sound per drag event, however many cells the path covers.
			if (!p.SelectedFrame && soundOn) {
				LionAudio.PlaySE ("photo_select");
				soundOn = false;
			}
			// Check returns false once the selection was cleared or restarted, so the rest of the
			// path is dropped.
			if (!Check (処理するcellPos))
				return;
		}
	}

	void HandleMlonMouseDown (object sender, System.EventArgs e)
	{
		m_mouseCellPos0 = null;
		if (m_phase != GamePhase.User)
			return;
		MouseListener listener = (MouseListener)sender;
		Cell cellPos = MousePos2Cell(listener.ClickPos, false);
		if (cellPos == null)
			return;
		photo p = GetPhoto (cellPos);
		if (p == null)
			return;
		m_mouseDownPhotoKind = p.KindNo;
		m_mouseCellPos0 = cellPos;
		if (!p.SelectedFrame)
			LionAudio.PlaySE ("photo_select");
		Check (cellPos);
	}

	void HandleMlonMouseUp (object sender, System.EventArgs e)
	{
		if (m_phase != GamePhase.User)
			return;
		// Releasing the pointer resolves the selection; CheckClear ignores fewer than two photos,
		// which stay selected.
		CheckClear ();
	}

	/// <summary>
	/// Fever lasts 10 seconds, counted down in Update. The special-photo flag goes to the lottery
	/// in the same DropAndFill call that started fever, and is then cleared.
	/// </summary>
	private void FeverStart() {
		m_feverMode = FeverMode.Fever;
		m_feverSpecialPhoto = true;
		m_feverTime = 10.0f;
		m_fever.Set (m_feverGauge / 100.0f, m_feverMode == FeverMode.Fever);
		foreach (photo p in m_photos) {
			p.Fever = true;
		}
		m_lion.anime = lion.animeMode.Fever;
		m_textbox.Fever = true;
		m_textbox.TextMessage = textbox.TextMsg.FeverStart;
		m_gameTimer.FeverColor = true;
	}

	private void FeverOver() {
		m_feverMode = FeverMode.None;
		m_feverGauge = 0.0f;
		m_fever.Set (m_feverGauge / 100.0f, m_feverMode == FeverMode.Fever);
		foreach (photo p in m_photos) {
			p.Fever = false;
		}
		m_lion.anime = lion.animeMode.Stable;
		m_textbox.Fever = false;
		// Rotates through three calm messages, one per fever end.
		if (m_textboxMsgNo == 0)
			m_textbox.TextMessage = textbox.TextMsg.Stable1;
		else if (m_textboxMsgNo == 1)
			m_textbox.TextMessage = textbox.TextMsg.Stable2;
		else
			m_textbox.TextMessage = textbox.TextMsg.Stable3;
		m_textboxMsgNo++;
		if (m_textboxMsgNo > 2)
			m_textboxMsgNo = 0;
		m_gameTimer.FeverColor = false;
	}
	
	/// <summary>
	/// The gauge fills only outside fever and stops at 100. A 100-point pair adds 4, so 25 such
	/// pairs fill it. A full gauge does not start fever here; DropAndFill does on the next fill or
	/// emptied board.
	/// </summary>
	private void FeverGaugeAdd(float add) {
		if (m_feverMode != FeverMode.None)
			return;
		if (m_feverGauge >= 100.0f)
			return;
		m_feverGauge += add;
		if (m_feverGauge >= 100.0f) {	// FEVER ENABLE
			m_feverGauge = 100.0f;
			m_lion.anime = lion.animeMode.ComboMax;
		}
		m_fever.Set (m_feverGauge / 100.0f, m_feverMode == FeverMode.Fever);
	}

	/// <summary>
	/// 6 seconds while fewer than four clears are done, 11 after that, matching the switch to the
	/// larger layout.
	/// </summary>
	private void DropTimerSet() {
		m_dropTimer.Stop ();
		float time = 0.0f;
		if (m_clearcount < 4)
			time = 6f;
		else
			time = 11f;
		m_dropTimer.SetRun (time);
	}

	/// <summary>
	/// Only photos resting in User status match, so falling or fading photos can't be selected.
	/// </summary>
	private photo GetPhoto(Cell c) {
		foreach (photo ps in m_photos) {
			if (ps.status != photo.PhotoStatus.User)
				continue;

			if (ps.CellX != c.x)
				continue;
			if (ps.CellY != c.y)
				continue;
			return ps;
		}
		return null;
	}

	private void SetLayout (PhotoLayout pl) {
		switch (pl) {
			case PhotoLayout.Layout4x5:
				m_boardOrigin = new Vector2 (0, 52);
				m_cellSize = new Vector2 (640/5f, 640/5f);
				m_cellCntX = 5;				// horizontal cell count
				m_cellCntY = 4;				// vertical
				m_photoSize = 128;
				break;
			case PhotoLayout.Layout6x6:
				m_boardOrigin = new Vector2 (2, 52);
				m_cellSize = new Vector2 (106, 107);
				m_cellCntX = 6;				// horizontal cell count
				m_cellCntY = 6;				// vertical
				m_photoSize = 107;
				break;
		}
	}

	/// <summary>
	/// The count is raised before the switch, so case 0 is never reached. Counts above 9 match no
	/// case and keep the 6 by 6 layout with 10 kinds set at 8 and 9.
	/// </summary>
	private void ClearCountUp() {
		m_clearcount++;
		if (m_clearcount > 100)		// ストッパー
			m_clearcount = 100;
		switch (m_clearcount) {
			case 0:
			case 1:
				SetLayout(PhotoLayout.Layout4x5);
				m_kindCnt = 6;				// special photo cnt
				break;
			case 2:
			case 3:
				SetLayout (PhotoLayout.Layout4x5);
				m_kindCnt = 8;				// special photo cnt
				break;
			case 4:
			case 5:
				SetLayout(PhotoLayout.Layout6x6);
				m_kindCnt = 6;				// special photo cnt
				break;
			case 6:
			case 7:
				SetLayout(PhotoLayout.Layout6x6);
				m_kindCnt = 8;				// special photo cnt
				break;
			case 8:
			case 9:
				SetLayout(PhotoLayout.Layout6x6);
				m_kindCnt = 10;				// special photo cnt
				break;
		}
	}

	private void DropAndFill(bool fillFlag) {
		bool cleanedFlag = false;
		// Occupancy grid of photos still on the board, indexed by their current cells.
		photo[,] cellPhotoPos = new photo[m_cellCntX, m_cellCntY];
		for(int ix=0; ix<m_cellCntX; ix++) {
			for(int iy=0; iy<m_cellCntY; iy++) {
				cellPhotoPos[ix, iy] = null;
			}
		}
		int currentPhotoCnt = 0;
		int dropCnt = 0;

		foreach (photo ps in m_photos) {
			if (ps.status == photo.PhotoStatus.Destroyed)
				continue;
			if (ps.status == photo.PhotoStatus.FadeOut)
				continue;
			// dropCnt skips photos still in their first drop. If it stays zero while photos
			// remain, every remaining photo was just placed.
			if (ps.status != photo.PhotoStatus.FirstDrop)
				dropCnt++;

			cellPhotoPos [ps.CellX, ps.CellY] = ps;
			currentPhotoCnt++;
		}
		// Fever starts only on a fill or an emptied board, with a full gauge and no fever time
		// left.
		if (currentPhotoCnt == 0 || fillFlag) {
			if (m_feverTime == 0 && m_feverGauge >= 100.0f)
				FeverStart ();
		}
		// Emptied board: the bonus is 5000 plus 1000 per clear, capped at 50000 from 45 clears on;
		// at clear count 3 it pays 8000. ClearCountUp may change the grid size, so the grid is
		// rebuilt at the new dimensions.
		if (currentPhotoCnt == 0) {
			m_gameTimer.TimeAdd (5.0f);
			LionAudio.PlaySE ("time_plus");
			bonus bo = (bonus)(GameObject.Find ("SpriteClearBonus").GetComponent ("bonus"));
			int ccBonus = 5000 + m_clearcount * 1000;
			if (ccBonus > 50000)
				ccBonus = 50000;
			bo.PopUp (ccBonus, m_feverMode == FeverMode.Fever);
			ClearCountUp ();
			fillFlag = true;
			m_dropTimer.Stop ();
			cleanedFlag = true;
			cellPhotoPos = new photo[m_cellCntX, m_cellCntY];
			for(int ix=0; ix<m_cellCntX; ix++) {
				for(int iy=0; iy<m_cellCntY; iy++) {
					cellPhotoPos[ix, iy] = null;
				}
			}
			currentPhotoCnt = 0;
			m_seqSelectKind = -1;
			m_textbox.TextMessage = textbox.TextMsg.AllClear;
			photo.Vibration = false;
			if (SystemGlobals.UserGameFirst) {
				SystemGlobals.UserGameFirst = false;
				TweenAlpha.Begin (m_firstMessage, 0.5f, 0.0f);
			}
		}
		else if (dropCnt == 0) {				// ALL CLEAR
			m_gameTimer.TimeAdd (5.0f);
			LionAudio.PlaySE ("time_plus");
			bonus bo = (bonus)(GameObject.Find ("SpriteClearBonus").GetComponent ("bonus"));
			int ccBonus = 5000 + m_clearcount * 1000;
			if (ccBonus > 50000)
				ccBonus = 50000;
			bo.PopUp (ccBonus, m_feverMode == FeverMode.Fever);
			m_textbox.TextMessage = textbox.TextMsg.AllClear;
			photo.Vibration = false;
		}

		bool forwardLayout = false;
		// Set only when the board was emptied and the raised clear count is a multiple of 3.
		if (currentPhotoCnt == 0) {
			if ((m_clearcount % 3) == 0)
				forwardLayout = true;
			else
				forwardLayout = false;
		}
		else
			forwardLayout = false;

		PhotoLayout pl = (m_clearcount >= 4) ? PhotoLayout.Layout6x6 : PhotoLayout.Layout4x5;
		LotteryBox lb = null;
		if (fillFlag) {
			if (currentPhotoCnt == 0)
				m_allClearFailedCount = 0;
			else if (m_allClearFailedCount < 3)
				m_allClearFailedCount++;
			// Asks for pairs to cover half the empty cells; a 6 by 6 board with 30 photos left
			// asks for 3.
			lb = new LotteryBox (m_rnd, (m_cellCntX * m_cellCntY - currentPhotoCnt) / 2, m_kindCnt, m_feverSpecialPhoto, forwardLayout, pl, m_allClearFailedCount);
		}
		m_feverSpecialPhoto = false;
		for(int ix=0; ix<m_cellCntX; ix++) {
			// Row 0 is the column bottom. Each photo moves down to the lowest free row and keeps
			// its order, so upperVacant ends at the first empty row.
			int upperVacant = 0;
			for(int iy=0; iy<m_cellCntY; iy++) {
				if (cellPhotoPos [ix, iy] == null)
					continue;
				if (cellPhotoPos[ix, iy].CellY != upperVacant) {
					cellPhotoPos[ix, iy].CellY = upperVacant;
					cellPhotoPos[ix, iy].Drop (iy == 0 ? true : false);
				}
				upperVacant++;
			}
			// Without a fill lb is null; skipping here keeps it from being used.
			if (!fillFlag)
				continue;
			// tcnt sets the starting height of each new photo above the board and counts only
			// photos actually created; a negative draw leaves the cell empty.
			int tcnt = 0;
			for(int iy=upperVacant; iy < m_cellCntY; iy++) {
				int i = lb.DrawLots ();
				if (i >= 0) {
					CreatePhoto (i, ix, iy, tcnt, cleanedFlag ? 0 : 0, (iy == upperVacant ? true : false));
					tcnt++;
				}
			}
		}
	}

	/// <summary>
	/// Clears the chain kind, so the next clear starts a new chain.
	/// </summary>
	public void SequenceSelectAllOK() {
		m_seqSelectKind = -1;
	}

	/// <summary>
	/// Returns false only when a different kind is cleared while the chain's kind still has photos
	/// on the board; this resets the chain count. Kinds above 50 end the chain without a fault, and
	/// a chain kind with no photos left passes on to the new kind.
	/// </summary>
	private bool SequenceSelectJudge() {
		if (m_selectedCells.Count < 2)
			return true;

		photo p = m_selectedCells [0];

		if (p.KindNo > 50) {		// 特殊
			m_seqSelectKind = -1;
			return true;
		}

		if (m_seqSelectKind == p.KindNo)
			return true;
		if (m_seqSelectKind < 0) {
			m_seqSelectKind = p.KindNo;
			return true;
		}
		if (CountPhotoKind(m_seqSelectKind) == 0) {
			m_seqSelectKind = p.KindNo;
			return true;
		}
		// 連続ボーナス無し
		m_seqSelectKind = p.KindNo;
		m_seqSelectCnt = 0;
		return false;
	}

	private void CheckClear () {
		if (m_selectedCells.Count < 2)
			return;
		// 連続ビンゴ判定
		bool seqSelectFaultStatus = !SequenceSelectJudge ();

		// Read after the judge, so a broken chain counts as no combo.
		bool comboStatus = (m_seqSelectCnt == 0) ? false : true;

		// A pair of kind 99 appends every resting photo of the most common kind after the two 99
		// photos, so those photos are cleared in pairs as well.
		if (m_selectedCells[0].KindNo == 99 && m_selectedCells.Count >= 2) {
			int FeverTargetKind = GetMostLotPhoto ();
			photo p0 = m_selectedCells [0];
			photo p1 = m_selectedCells [1];
			p0.FeverKindNo = FeverTargetKind;
			p1.FeverKindNo = FeverTargetKind;
			p0.FeverRunning = false;
			p1.FeverRunning = false;
			foreach (photo p in m_photos) {
				if (p.KindNo == FeverTargetKind && p.status == photo.PhotoStatus.User) {
					m_selectedCells.Add (p);
				}
			}
		}
		else if (m_selectedCells[0].KindNo == 98 && m_selectedCells.Count >= 2) {
			// A pair of kind 98 adds 5 seconds to the game timer.
			m_gameTimer.TimeAdd (5.0f);
		}
		// Rounds down to even: 5 selected photos clear 4, and the fifth stays selected.
		int del_end_index = (m_selectedCells.Count / 2) * 2;

		for (int index = del_end_index; index < m_selectedCells.Count; index++) {
			m_selectedCells [index].SelectedFrame = false;
		}

		for (int index=0; index<del_end_index; index+=2) {
			photo p0 = m_selectedCells[index];
			photo p1 = m_selectedCells[index+1];
			p0.FadeOut (m_feverMode == FeverMode.Fever);
			p1.FadeOut (m_feverMode == FeverMode.Fever);
			// Points grow by 20 per clear and per pair in the chain, capped at 1000. With clear
			// count 2 and an empty chain, three pairs score 140, 160 and 180.
			int point = 100 + 20 * (m_clearcount + m_seqSelectCnt++);
			if (point > 1000)
				point = 1000;
			if (p0.KindNo == 98) {
				CreateCellTimeBonus (p1.CellX, p1.CellY);
				LionAudio.PlaySE ("time_plus");
			}
			if (p0.KindNo == 99) {
				LionAudio.PlaySE ("fever_use");
			}
			CreateCellPoint (point, p0.CellX, p0.CellY, m_feverMode == FeverMode.Fever);
			CreateCellPoint (point, p1.CellX, p1.CellY, m_feverMode == FeverMode.Fever);
			FeverGaugeAdd (point / 25.0f);
		}

		if (m_selectedCells.Count == del_end_index) {
			m_selectedCells.Clear ();
		}
		else {
			photo p = m_selectedCells [m_selectedCells.Count - 1];
			m_selectedCells.Clear ();
			m_selectedCells.Add (p);
			p.SelectedFrame = true;
		}

		if (del_end_index > 0) {
			if (seqSelectFaultStatus) {
				LionAudio.PlaySE ("photo_select_fail");
			}
			else if (m_feverMode == FeverMode.Fever) {
				if (comboStatus)
					LionAudio.PlaySE ("fever_erase_combo");
				else
					LionAudio.PlaySE ("fever_erase");
			}
			else {
				if (comboStatus)
					LionAudio.PlaySE ("photo_erase_combo");
				else
					LionAudio.PlaySE ("photo_erase");
			}
		}
		DropAndFill (false);
	}

	/// <summary>
	/// Counts photos falling or resting; Update compares the count with the grid's capacity.
	/// </summary>
	private int CountAllPhoto() {
		int cnt = 0;
		foreach (photo ps in m_photos) {
			if (ps.status == photo.PhotoStatus.Drop || ps.status == photo.PhotoStatus.FirstDrop || ps.status == photo.PhotoStatus.User)
				cnt++;
		}
		return cnt;
	}

	/// <summary>
	/// Resting or falling photos of a kind; photos in their first drop are excluded.
	/// </summary>
	private int CountPhotoKind (int kindNo) {
		int cnt = 0;
		foreach (photo ps in m_photos) {
			if (ps.status != photo.PhotoStatus.Drop && ps.status != photo.PhotoStatus.User)
				continue;
			if (ps.KindNo != kindNo)
				continue;
			cnt++;
		}
		return cnt;
	}

	private bool isExistPhotoFirstDrop() {
		foreach (photo ps in m_photos) {
			if (ps.status == photo.PhotoStatus.FirstDrop)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Ties go to the lowest kind, and it returns 0 when no ordinary photo is resting.
	/// </summary>
	private int GetMostLotPhoto () {
		int[] kindBox = new int[m_kindCnt];
		foreach (photo ps in m_photos) {
			if (ps.status != photo.PhotoStatus.User)
				continue;
			if (ps.KindNo >= 50)
				continue;
			kindBox [ps.KindNo]++;
		}
		int max = kindBox[0];
		int ret = 0;
		for (int i = 1; i < m_kindCnt; i++) {
			if (max < kindBox [i]) {
				max = kindBox [i];
				ret = i;
			}
		}

		return ret;
	}

	/// <summary>
	/// Returns true to let a drag go on, and false once the selection was cleared or restarted.
	/// Selecting every photo of that kind on the board clears it at once.
	/// </summary>
	private bool Check(Cell c) {
		photo p = GetPhoto (c);
		if (p == null)
			return true;
		if (m_selectedCells.IndexOf (p) >= 0)		// already included
			return true;
		if (m_selectedCells.Count == 0) {
			m_selectedCells.Add (p);
			m_selectedKindNo = p.KindNo;
			p.SelectedFrame = true;
			return true;
		}
		if (m_selectedKindNo == p.KindNo) {
			m_selectedCells.Add (p);
			p.SelectedFrame = true;
			if (m_selectedCells.Count == CountPhotoKind (m_selectedKindNo)) {
				CheckClear ();
				return false;
			}
			return true;
		}
		// A different kind resolves the current selection, then starts a new one with this photo.
		CheckClear ();
		m_selectedCells [0].SelectedFrame = false;
		m_selectedCells.Clear ();
		m_selectedCells.Add (p);
		m_selectedKindNo = p.KindNo;
		p.SelectedFrame = true;
		return false;
	}

	private void CleanUp () {
		// Iterates backwards, so a removal doesn't shift photos still to be visited.
		for (int i = m_photos.Count - 1; i >= 0; i--) {
			photo p = m_photos [i];
			if (p.status == photo.PhotoStatus.Destroyed) {
				p.gameObject.SetActive (false);
				m_photos.Remove (p);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (m_phase == GamePhase.MoveToResult) {
			LionAudio.VolumeMainBgm (0.4f, 0.5f);
			Application.LoadLevel ("sceneResult");
			return;
		}
		// Pause and Finish freeze fever, refills, input and the drop timer check.
		if (m_phase == GamePhase.Finish || m_phase == GamePhase.Pause)
			return;
		if (m_phase == GamePhase.Drop) {
			DropAndFill (true);
			m_phase = GamePhase.User;
		}
		if (photo.Vibration) {
			// Stops vibration when the drop timer reads zero or more than 2 seconds and no photo
			// is still in its first drop.
			if (m_dropTimer.DropTime == 0.0 || m_dropTimer.DropTime > 2.0f) {
				if (!isExistPhotoFirstDrop ()) {
					photo.Vibration = false;
				}
			}
			photo.VibrationTimerUpdate ();
		}
		// Blink is on during the first half of each remaining second; 7.3 seconds left gives 0.3,
		// so it's on.
		if (m_feverTime > 0) {
			float fever_df = m_feverTime % 1.0f;
			if (fever_df < 0.5f)
				photo.FeverBlinkState = true;
			else
				photo.FeverBlinkState = false;
			m_feverTime -= Time.deltaTime;
			// The gauge shows the fraction of the 10 fever seconds left.
			m_fever.Set (m_feverTime / 10.0f, m_feverMode == FeverMode.Fever);
			if (m_feverTime <= 0) {
				m_feverTime = 0;
				FeverOver();			// FEVER
			}
		}
		m_mouse.Update ();

		// Restarts the drop timer whenever it is idle and fewer photos are on the board than the
		// grid holds: 20 for the 4-row layout, 36 otherwise.
		if (!m_dropTimer.IsRunning) {
			if (m_cellCntY == 4) {
				if(CountAllPhoto() < 20)
					DropTimerSet();
			}
			else {
				if(CountAllPhoto() < 36)
					DropTimerSet();
			}
		}

		CleanUp ();
	}
}
