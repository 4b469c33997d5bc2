/*
 * Holds the player's progress and settings in static fields behind static properties, and mirrors
 * most of them to PlayerPrefs. loadUserData copies the stored keys into the fields, saveUserData
 * writes them back, and resetUserData restores the defaults and saves. Most setters only change
 * memory, so a later saveUserData call is needed to persist them. UserBookTutorial and SetBookRead
 * save on their own when the value changes. The book page, the result object and forceScore500k
 * are never written to PlayerPrefs.
 */
using UnityEngine;

public class SystemGlobals {

	/// <summary>
	/// These initial values equal the ones resetUserData restores, and they stay in effect when
	/// loadUserData finds no saved data.
	/// </summary>
	static	bool   m_userFirstBoot = true; //!< ユーザーは初起動
	static	int    m_userLevel;			//!< ユーザーレベル
	static	int    m_userLevelScore;	//!< ユーザーレベルスコア
	static	int    m_userBestScore;		//!< ユーザーベストスコア
	static	float  m_userBgmVolume = 0.8f;	//!< ユーザーBGMボリューム
	static	float  m_userSeVolume = 0.6f;	//!< ユーザーSEボリューム
	static	bool   m_userEpilogue;		//!< ユーザーエピローグ
	/// <summary>
	/// Bit field: when bit n is set, book page n has been read.
	/// </summary>
	static	int    m_userBookRead;		//!< ユーザー本閲覧
	static	bool   m_userBookTutorial = true;	//!< ユーザー本チュートリアル
	static	int    m_userGameBonusStage66;	//!< ユーザーボーナスステージ
	static	bool   m_userNewBook;		//!< ユーザー新規本
	static	int    m_userHintNo = 0;		//!< 読み返し用データ
	static	string m_userHintDate = string.Empty;		//!< 読み返し用日付
	static	int    m_userTry;			//!< シ_ゲ`ムのTry回数
	static	bool   m_userGameFirst = true;	//!< シ`ンに移行して最初のゲ`ム
	
	// 本ページめくり用パラメータ
	static	int		m_userLevel_bookChapter;	//!< ユーザー本

	/// <summary>
	/// Not saved to PlayerPrefs and not cleared by resetUserData.
	/// </summary>
	static	resultSetting	m_result;			//!< リザルトシーンでの参照変数
	
	static	bool	m_forceScore500k;	//! 強制50万点モード

	public static	bool 	FirstBoot{ get { return m_userFirstBoot; } set { m_userFirstBoot = value; } }
	public static	int 	UserLevel{ get { return m_userLevel; } set { m_userLevel = value; } }
	public static	int 	UserLevelScore{ get { return m_userLevelScore; } set { m_userLevelScore = value; } }
	public static 	int 	UserBestScore{ get { return m_userBestScore; } set { m_userBestScore = value; } }
	public static 	bool 	UserEpilogue{ get { return m_userEpilogue; } set { m_userEpilogue = value; } }
	public static	float	UserBgmVolume{ get { return m_userBgmVolume; } set {m_userBgmVolume = value; } }
	public static	float	UserSeVolume{ get { return m_userSeVolume; } set {m_userSeVolume = value; } }
	/// <summary>
	/// Saves immediately, but only when the value actually changes, so setting the same value again
	/// writes nothing.
	/// </summary>
	public static	bool	UserBookTutorial { get { return m_userBookTutorial; } set { if(m_userBookTutorial!=value){ m_userBookTutorial = value; saveUserData();} } }
	public static 	bool 	UserNewBook { get { return m_userNewBook;} set { m_userNewBook = value; } }
	public static	int		UserHintNo{ get { return m_userHintNo; } set { m_userHintNo = value; } }
	public static	string	UserHintDate{ get { return m_userHintDate; } set { m_userHintDate = value; } }
	public static	int 	UserTry{ get { return m_userTry; } 
	// Clamped on set to at most 9999, so 10000 is stored as 9999. loadUserData assigns the field
	// directly and skips this cap.
	set { m_userTry = value; if (m_userTry > 9999) { m_userTry = 9999; } } }

	public static	bool 	UserGameFirst{ get { return m_userGameFirst; } set { m_userGameFirst = value; } }	// ゲ`ム

	// 閲覧チェック用メソッド
	public static bool		GetBookRead( int page ){
		// Example: page 3 tests the mask 1<<3 = 8. C# masks an int shift count to its low five
		// bits, so pages 0 to 31 map to distinct bits.
		return (( m_userBookRead & (1 << (page)) ) != 0 );
	}

	// 閲覧にチェックをつけるメソッド
	public static void		SetBookRead( int page ){
		if(!GetBookRead( page )){
			// Only writes and saves when the bit is clear, so reading a page again does not touch
			// PlayerPrefs.
			m_userBookRead |= (1 << ((page)&31) );
			saveUserData();
		}
	}
	
	// 本ページめくりでのパラメータ
	public static	int BookCurrentPage
	{
		get { return m_userLevel_bookChapter; }
		set { m_userLevel_bookChapter = value; }
	}
	
	public static	resultSetting	ResultSetting
	{
		get { return m_result; }
		set { m_result = value; }
	}
	
	public static	bool	forceScore500k{ get { return m_forceScore500k; } set{ m_forceScore500k = value; } } //! 強制50万点モード
	public static	int		GameBonusStage66{ get { return m_userGameBonusStage66; } set{ m_userGameBonusStage66 = value; } }//! ボ`ナスステ`ジ
	/// <summary>
	/// With the epilogue unlocked this is 11. Otherwise it is the user level capped at 10: level 7
	/// gives 7, level 15 gives 10.
	/// </summary>
	public static	int		BookPageCount
	{
		get{
			if( m_userEpilogue ){ return 11;}
			return (m_userLevel > 10)? 10: m_userLevel;
		}
	}

	/// <summary>
	/// Leaves the book page, the result object and forceScore500k untouched, since they are not
	/// part of the saved set.
	/// </summary>
	public static	void	resetUserData(){
		m_userFirstBoot = true;
		m_userLevel = 0;
		m_userLevelScore = 0;
		m_userBestScore = 0;
		m_userBgmVolume = 0.8f;
		m_userSeVolume = 0.6f;
		m_userEpilogue = false;
		m_userBookRead = 0;
		m_userBookTutorial = true;
		m_userGameBonusStage66 = 0x00;
		m_userNewBook = false;
		m_userHintNo = 0;
		m_userHintDate = string.Empty;
		m_userTry = 0;
		m_userGameFirst = true;

		saveUserData();
	}
	public static	void 	loadUserData()
	{
		// FirstBoot marks that data was ever saved; without it every field keeps its current
		// value. If another key is missing on its own, PlayerPrefs returns 0, 0f or an empty
		// string.
		if( !PlayerPrefs.HasKey("FirstBoot") ){ return; }
		m_userFirstBoot = (PlayerPrefs.GetInt( "FirstBoot" ) == 0) ? false : true;
		m_userLevel = PlayerPrefs.GetInt( "Level" );
		m_userLevelScore = PlayerPrefs.GetInt( "LevelScore" );
		m_userBestScore = PlayerPrefs.GetInt( "BestScore" );
		m_userBgmVolume = PlayerPrefs.GetFloat( "BgmVolume" );
		m_userSeVolume = PlayerPrefs.GetFloat( "SeVolume" );
		m_userEpilogue = (PlayerPrefs.GetInt( "Epilogue" ) == 0) ? false : true;
		m_userBookRead = PlayerPrefs.GetInt( "BookRead" );
		m_userBookTutorial = (PlayerPrefs.GetInt( "BookTutorial" ) == 0) ? false : true;
		m_userGameBonusStage66 = PlayerPrefs.GetInt( "BonusStage66" );
		m_userNewBook =( PlayerPrefs.GetInt( "NewBook" ) == 0 )?false:true;
		m_userHintNo = PlayerPrefs.GetInt( "HintNo" );
		m_userHintDate = PlayerPrefs.GetString( "HintDate" );
		m_userTry = PlayerPrefs.GetInt( "Try" );
		m_userGameFirst = (PlayerPrefs.GetInt( "GameFirst" ) == 0) ? false : true;
	}
	
	/// <summary>
	/// Booleans are stored as 1 for true and 0 for false, matching the comparisons in loadUserData.
	/// </summary>
	public static	void 	saveUserData()
	{
		PlayerPrefs.SetInt( "FirstBoot", (!m_userFirstBoot) ? 0 : 1 );
		PlayerPrefs.SetInt( "Level", m_userLevel );
		PlayerPrefs.SetInt( "LevelScore", m_userLevelScore );
		PlayerPrefs.SetInt( "BestScore", m_userBestScore );
		PlayerPrefs.SetFloat( "BgmVolume", m_userBgmVolume );
		PlayerPrefs.SetFloat( "SeVolume", m_userSeVolume );
		PlayerPrefs.SetInt( "Epilogue", (!m_userEpilogue) ? 0 : 1 );
		PlayerPrefs.SetInt( "BookRead", m_userBookRead );
		PlayerPrefs.SetInt( "BookTutorial", (!m_userBookTutorial) ? 0 : 1 );
		PlayerPrefs.SetInt( "BonusStage66", m_userGameBonusStage66 );
		PlayerPrefs.SetInt( "NewBook",( !m_userNewBook )?0:1 );
		PlayerPrefs.SetInt( "HintNo", m_userHintNo );
		PlayerPrefs.SetString( "HintDate", m_userHintDate );
		PlayerPrefs.SetInt( "Try", m_userTry );
		PlayerPrefs.SetInt( "GameFirst", (!m_userGameFirst) ? 0 : 1 );
	}
}
