/*
 * Runs the result screen as a sequence of pages, each a set of scene objects to show plus a lion
 * animation and a sound. Start looks up the objects, reads SystemGlobals.ResultSetting, picks the
 * first page and shows it. Each frame, Update polls the mouse listener and steps the current
 * phase: the score count-up, then the bonus count-up, then a delay before the buttons appear, or a
 * timed move to the next page. NextPage moves between pages. A mouse-up during either count-up
 * jumps to the final figures.
 */
using UnityEngine;

public class resultPages : MonoBehaviour
{
	// ページの定義
	public enum ResultPage {
		F1, // 点数表示1
		G1, G2, // 新記録。ボタン(下;点数着弾前に表示)
		H1, H2, H3, // レベルアップ。新しいストーリー開放。ボタン(下)
		I1, I2, // レベルアップ。ボタン(下)
		J1, // 新しいエピローグ開放。ボタン(下)
		K1, K2, // 全て開放。ボタン(下)
		L1, // レベルアップ
	}
	
	/// <summary>
	/// Current page. NextPage moves it and SetPage shows it.
	/// </summary>
	ResultPage m_page = ResultPage.F1;
	/// <summary>
	/// Delay in seconds shared by all phases; what it delays depends on m_phase.
	/// </summary>
	float m_timer = 0;
	
	/// <summary>
	/// フェーズの流れなど
	/// F1ページ: ScoreCountUp (待ち)0.5秒→ BonusCountUp (待ち)0.5秒→ WaitDispButtons (待ち)0.5秒→ None
	/// 他ページ: WaitNextPage (待ち)4秒→ None
	/// </summary>
	enum ResultPhase
	{
		None,           // 何も動いていない（ページ切替後とかに）
		WaitNextPage,   // 次表示待ち
		WaitDispButtons,// ボタン表示待ち
		ScoreCountUp,   // スコアカウントアップ中
		BonusCountUp,   // ボーナスカウントアップ中
	}
	
	ResultPhase m_phase = ResultPhase.None;
	
	float m_countUpTimer = 0;      // スコアのカウントアップタイマー
	float m_countUpTimerTotal = 0; // カウントアップのトータル時間
	/// <summary>
	/// Level and percent packed as level*100 + percent, so level 3 at 40% is 340. This lets the
	/// gauge be interpolated as one number.
	/// </summary>
	int m_levelGauge0;             // レベルゲージアップの初期値
	int m_levelGauge1;             // レベルゲージアップの最終値
	int m_totalscore;              // スコア+ボーナスの合計

	GameObject m_objBigapple, m_objScore, m_objBestScore;
	GameObject m_objI1LevelUp, m_objImageButtonNext, m_objImageButtonRead, m_objImageButtonRetry, m_objImageButtonTop;
	GameObject m_objTextLevelUp, m_objTextComplete, m_objTextSecretStory, m_objTextLevelUpNewStory;
	resultLion m_resultLion;
	resultScore m_resultScore;
	resultBestScore m_resultBestScore;
	resultApple m_resultApple;
	resultSetting m_setting;
	System.Random m_rnd = new System.Random();

	void Start()
	{
		// SE再生:レザルト
		LionAudio.PlaySE( "result" );
		
		m_objBigapple = GameObject.Find( "BigApple" );
		m_objScore = GameObject.Find( "Score" );
		m_objBestScore = GameObject.Find( "BestScore" );
		m_objI1LevelUp = GameObject.Find( "I1LevelUp" );
		m_objImageButtonNext = GameObject.Find( "ImageButtonNext" );
		m_objImageButtonRead = GameObject.Find( "ImageButtonRead" );
		m_objImageButtonRetry = GameObject.Find( "ImageButtonRetry" );
		m_objImageButtonTop = GameObject.Find( "ImageButtonTop" );
		m_objTextLevelUp = GameObject.Find( "SpriteTextLevelUp" );
		m_objTextComplete = GameObject.Find( "SpriteTextComplete" );
		m_objTextSecretStory = GameObject.Find( "SpriteTextSecretStory" );
		m_objTextLevelUpNewStory = GameObject.Find( "SpriteTextLevelUpNewStory" );
		
		// Each script component is fetched from its object by type name and cast.
		m_resultLion = (resultLion)GameObject.Find( "SpriteLion" ).GetComponent("resultLion");
		m_resultScore = (resultScore)GameObject.Find( "Score" ).GetComponent("resultScore");
		m_resultBestScore = (resultBestScore)GameObject.Find( "BestScore" ).GetComponent("resultBestScore");
		m_resultApple = (resultApple)GameObject.Find( "BigApple" ).GetComponent("resultApple");
		
		m_page = ResultPage.F1;
		
		// The first page is chosen here: H1 for a level-up or a new epilogue, which takes
		// precedence over a best score (G1), and F1 otherwise.
		m_setting = SystemGlobals.ResultSetting;
		if( m_setting != null ) {
			m_resultScore.SetParameters( m_setting.BestScore, m_setting.BonusPercent, m_setting.LevelFrom, m_setting.LevelFromPercent );
			m_resultBestScore.SetScore( m_setting.Score + m_setting.Bonus );
			m_resultApple.SetLevel( m_setting.LevelTo );
			
			// ページを決める
			if( m_setting.LevelUped || m_setting.EpilogueGetted )
				m_page = ResultPage.H1;
			else if( m_setting.BestScored )
				m_page = ResultPage.G1;
			else
				m_page = ResultPage.F1;
				
			// フェーズをもろもろ計算しておく
			m_levelGauge0 = m_setting.LevelFrom * 100 + m_setting.LevelFromPercent;
			m_levelGauge1 = m_setting.LevelTo * 100 + m_setting.LevelToPercent;
			m_totalscore = m_setting.Score + m_setting.Bonus;
		}
		
		// F1, G1 and H1 all open with the score count-up.
		SetPage();
		
		m_mouse = new MouseListener();
		m_mouse.onMouseUp += Handle_mouseonMouseUp;
	}
	
	void NextPageSecond()
	{
		// Checked in order: epilogue and level-up together go to K1; epilogue alone to J1;
		// crossing level 10 to I1; still below 10 to H3; anything else to L1. For example,
		// LevelFrom 9 and LevelTo 10 with no epilogue gives I1.
		if( m_setting.EpilogueGetted && m_setting.LevelUped ) {
			m_page = ResultPage.K1;
		} else if( m_setting.EpilogueGetted ) {
			m_page = ResultPage.J1;
		} else if( m_setting.LevelTo >= 10 && m_setting.LevelFrom < 10 ) {
			m_page = ResultPage.I1;
		} else if( m_setting.LevelTo < 10 ) {
			m_page = ResultPage.H3;
		} else {
			m_page = ResultPage.L1;
		}
	}
	
	public void NextPage()
	{
		// From H1, the best-score page H2 is shown first only when a best score was set. Pages not
		// listed keep their value, and SetPage shows them again.
		switch( m_page ) {
		case ResultPage.G1: m_page = ResultPage.G2; break;
		case ResultPage.H1:
			if( m_setting.BestScored ) m_page = ResultPage.H2;
			else NextPageSecond();
			break;
		case ResultPage.H2: NextPageSecond(); break;
		case ResultPage.I1: m_page = ResultPage.I2; break;
		case ResultPage.K1: m_page = ResultPage.K2; break;
		}
		SetPage();
	}
	
	void SetCountUpTimer( int score ) {
		// Integer division, so the length is a whole number of seconds, clamped to 1..3. For
		// example, a score of 1,000,000 gives 2,700,000/900,000 = 3 s; 500,000 gives 1 s; 0 gives
		// 0, raised to 1.
		m_countUpTimerTotal = ( score * 2 + 700000 ) / 900000;
		if( m_countUpTimerTotal < 1 ) m_countUpTimerTotal = 1;
		if( m_countUpTimerTotal > 3 ) m_countUpTimerTotal = 3;
		m_countUpTimer = 0;
	}
	
	public void SetPage()
	{
		// Hides every managed object first, so each case only turns on what its page needs.
		SetAllDeactive();
		switch( m_page ) {
		// The count-up pages wait 0.5 s before counting begins.
		case ResultPage.F1:
		case ResultPage.G1:
		case ResultPage.H1:
			m_objScore.SetActive( true );
			SetCountUpTimer( m_setting.Score );
			m_timer = 0.5f;
			m_phase = ResultPhase.ScoreCountUp;
			m_resultLion.SetAnim( resultLion.anim.Banzai );
			break;
		case ResultPage.G2:
			m_objBestScore.SetActive( true );
			m_objImageButtonTop.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Jump );
			break;
		case ResultPage.H2:
			m_objBestScore.SetActive( true );
			m_objImageButtonNext.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Jump );
			break;
		case ResultPage.H3:
			m_objBigapple.SetActive( true );
			m_objTextLevelUpNewStory.SetActive( true );
			m_objImageButtonRead.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Handclap );
			// SE再生:レザルト レベルアップ
			LionAudio.PlaySE( "result_levelup" );
			break;
		case ResultPage.I1:
			m_objI1LevelUp.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Handclap );
			// I1 and K1 are interstitial pages: after 4 s, UpdateWaitNextPage calls NextPage,
			// giving I2 and K2.
			m_timer = 4;
			m_phase = ResultPhase.WaitNextPage;
			// SE再生:レザルト クリア
			LionAudio.PlaySE( "result_complete" );
			break;
		case ResultPage.I2:
			m_objBigapple.SetActive( true );
			m_objTextComplete.SetActive( true );
			m_objImageButtonRead.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Handclap );
			// SE再生:レザルト レベルアップ
			LionAudio.PlaySE( "result_levelup" );
			break;
		case ResultPage.J1:
			m_objTextSecretStory.SetActive( true );
			m_objImageButtonRead.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Moonsalto );
			// SE再生:レザルト 秘話開放
			LionAudio.PlaySE( "result_epilogue" );
			break;
		case ResultPage.K1:
			m_objTextSecretStory.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Moonsalto );
			m_timer = 4;
			m_phase = ResultPhase.WaitNextPage;
			// SE再生:レザルト 秘話開放
			LionAudio.PlaySE( "result_epilogue" );
			break;
		case ResultPage.K2:
			m_objTextLevelUp.SetActive( true );
			m_objBigapple.SetActive( true );
			m_objImageButtonRead.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Moonsalto );
			// SE再生:レザルト レベルアップ
			LionAudio.PlaySE( "result_levelup" );
			break;
		case ResultPage.L1:
			m_objTextLevelUp.SetActive( true );
			m_objBigapple.SetActive( true );
			m_objImageButtonTop.SetActive( true );
			m_objImageButtonRetry.SetActive( true );
			m_resultLion.SetAnim( resultLion.anim.Moonsalto );
			// SE再生:レザルト レベルアップ
			LionAudio.PlaySE( "result_levelup" );
			break;
		}
	}
	
	void SetAllDeactive()
	{
		m_objBigapple.SetActive( false );
		m_objScore.SetActive( false );
		m_objBestScore.SetActive( false );
		m_objI1LevelUp.SetActive( false );
		m_objImageButtonNext.SetActive( false );
		m_objImageButtonRead.SetActive( false );
		m_objImageButtonRetry.SetActive( false );
		m_objImageButtonTop.SetActive( false );
		m_objTextLevelUp.SetActive( false );
		m_objTextComplete.SetActive( false );
		m_objTextSecretStory.SetActive( false );
		m_objTextLevelUpNewStory.SetActive( false );
	}
	
	// 次ページを待ち時間後に自動的に遷移する
	void UpdateWaitNextPage()
	{
		// A zero timer means nothing is pending, and the page does not advance.
		if( m_timer == 0 ) return;
		
		m_timer -= Time.deltaTime;
		if( m_timer > 0 ) {
			return;
		}
		m_timer = 0;
		m_phase = ResultPhase.None;
		
		NextPage();
	}
	
	void UpdateScoreCountUp()
	{
		// 開始待ち
		if( m_timer > 0 ) {
			m_timer -= Time.deltaTime;
			if( m_timer > 0 ) return;
			m_timer = 0;
		}
		
		// Runs only once the 0.5 s start delay has been used up.
		m_countUpTimer += Time.deltaTime;
		
		// 最終調整
		if( m_countUpTimer >= m_countUpTimerTotal ) m_countUpTimer = m_countUpTimerTotal;
		// Clamping assigns the total itself, so this exact float comparison does hold on the final
		// frame.
		if( m_countUpTimer != m_countUpTimerTotal ) {
			int s = (int)( m_setting.Score * m_countUpTimer / m_countUpTimerTotal );
			// Takes off a random amount below s/1000 so the digits flicker; for example, s 250,000
			// loses 0..249. Below 1000, Next(0) gives 0.
			s -= m_rnd.Next( s / 1000 );
			m_resultScore.SetScore( s );
			if( s > m_resultScore.BestScore ) m_resultScore.SetBestScore( s );
			int gauge;
			// The gauge moves in step with the displayed score. For example, g0 340, g1 520, total
			// 10,000 and s 5,000 give 180*5000/10000+340 = 430. A zero total leaves the gauge at
			// its start.
			if( m_totalscore > 0 ) gauge = ( m_levelGauge1 - m_levelGauge0 ) * s / m_totalscore + m_levelGauge0;
			else gauge = m_levelGauge0;
			m_resultScore.SetLevelGauge( gauge );
		} else {
			int s = m_setting.Score;
			m_resultScore.SetScore( s );
			if( s > m_resultScore.BestScore ) m_resultScore.SetBestScore( s );
			
			// Sets up the bonus phase: a 0.5 s delay, then a fixed 1 s count.
			m_timer = 0.5f;
			m_countUpTimer = 0;
			m_countUpTimerTotal = 1.0f;
			
			m_phase = ResultPhase.BonusCountUp;
			int gauge;
			if( m_totalscore > 0 ) gauge = ( m_levelGauge1 - m_levelGauge0 ) * s / m_totalscore + m_levelGauge0;
			else gauge = m_levelGauge0;
			m_resultScore.SetLevelGauge( gauge );
		}
	}
	
	void UpdateBonusCountUp()
	{
		// 開始待ち
		if( m_timer > 0 ) {
			m_timer -= Time.deltaTime;
			if( m_timer > 0 ) return;
			m_timer = 0;
		}
		
		m_countUpTimer += Time.deltaTime;
		
		// 最終調整
		if( m_countUpTimer >= m_countUpTimerTotal ) m_countUpTimer = m_countUpTimerTotal;
		if( m_countUpTimer != m_countUpTimerTotal ) {
			int s = (int)( m_setting.Bonus * m_countUpTimer / m_countUpTimerTotal );
			s -= m_rnd.Next( s / 1000 );
			m_resultScore.SetBonus( s );
			int s2 = m_setting.Score + s;
			m_resultScore.SetScore( s2 );
			if( s2 > m_resultScore.BestScore ) m_resultScore.SetBestScore( s2 );
			int gauge;
			if( m_totalscore > 0 ) gauge = ( m_levelGauge1 - m_levelGauge0 ) * s2 / m_totalscore + m_levelGauge0;
			else gauge = m_levelGauge0;
			m_resultScore.SetLevelGauge( gauge );
		} else {
			int b = m_setting.Bonus;
			m_resultScore.SetBonus( b );
			int s2 = m_setting.Score + b;
			m_resultScore.SetScore( s2 );
			if( s2 > m_resultScore.BestScore ) m_resultScore.SetBestScore( s2 );
			// At the end, the gauge is set straight to the final packed value rather than computed
			// from the score.
			m_resultScore.SetLevelGauge( m_levelGauge1 );
			
			// The 0.5 s pause before the buttons appear.
			m_timer = 0.5f;
			
			/// ボタンの前に新記録チェックが入るので、待機させる
			m_phase = ResultPhase.WaitDispButtons;
		}
	}
	
	/// <summary>
	/// カウントアップを早送りして終了
	/// </summary>
	void ScoreFix()
	{
		// Shows the same end state that UpdateBonusCountUp reaches, skipping any remaining score
		// or bonus counting.
		m_countUpTimer = m_countUpTimerTotal;
		int b = m_setting.Bonus;
		m_resultScore.SetBonus( b );
		int s2 = m_setting.Score + b;
		m_resultScore.SetScore( s2 );
		if( s2 > m_resultScore.BestScore ) m_resultScore.SetBestScore( s2 );
		m_resultScore.SetLevelGauge( m_levelGauge1 );
		
		// ボタン表示
		m_timer = 0.01f;
		
		/// ボタンの前に新記録チェックが入るので、待機させる
		m_phase = ResultPhase.WaitDispButtons;
	}
	
	void UpdateWaitDispButtons()
	{
		// Acts only while the timer is positive, which is why ScoreFix sets 0.01 rather than 0: a
		// zero timer would never show the buttons.
		if( m_timer > 0 ) {
			m_timer -= Time.deltaTime;
			if( m_timer > 0 ) return;
			m_timer = 0;
			// F1 ends the results with Top and Retry; G1 and H1 offer Next, leading to their
			// follow-up pages.
			if( m_page == ResultPage.F1 ) {
				// F1
				m_objImageButtonTop.SetActive( true );
				m_objImageButtonRetry.SetActive( true );
			} else {
				// 他
				m_objImageButtonNext.SetActive( true );
			}
			m_phase = ResultPhase.None;
		}
	}
	
	MouseListener m_mouse;
	
	void Handle_mouseonMouseUp (object sender, System.EventArgs e)
	{
		// カウントアップ系の場合にはカウントアップを早送りして終了し、ボタン登場
		switch( m_phase ) {
		// A mouse-up in any other phase is ignored.
		case ResultPhase.ScoreCountUp:
		case ResultPhase.BonusCountUp:
			ScoreFix();
			break;
		}
	}
	
	void Update()
	{
		// The listener is updated before the phase step, so a ScoreFix triggered from it takes
		// effect in the same frame's dispatch.
		m_mouse.Update();

		switch( m_phase ) {
		case ResultPhase.WaitNextPage: UpdateWaitNextPage(); break;
		case ResultPhase.ScoreCountUp: UpdateScoreCountUp(); break;
		case ResultPhase.BonusCountUp: UpdateBonusCountUp(); break;
		case ResultPhase.WaitDispButtons: UpdateWaitDispButtons(); break;
		}
	}
}
