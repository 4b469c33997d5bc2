/*
 * Holds one result-screen outcome: score, best score, bonus and its percent, the level and percent
 * before and after, and flags for level-up, new best score and epilogue. It has no logic or
 * validation. SystemGlobals.ResultSetting stores one instance.
 */
using UnityEngine;

public class resultSetting  {

	private int		m_score;				//! スコア
	private int		m_bestscore;			//! ベストスコア
	private int		m_bonus;				//! ボーナス
	private int		m_bonusPercent;			//! ボーナスのパーセント
	private int		m_level0;				//! レベルの左側
	private int		m_level0Percent;		//! レベルの左側パーセント
	private int		m_level1;				//! レベルの右側
	private int		m_level1Percent;		//! レベルの右側パーセント
	private bool	m_levelUped;			//! レベルが1つ増えたか
	private bool	m_bestscored;			//! ベストスコアが更新されたか
	private bool	m_epiloguegetted;		//! エピローグを読んだ(トレインから出現)？
	
	public int	Score
	{
		get { return m_score; }
		set { m_score = value; }
	}
	public int	BestScore
	{
		get { return m_bestscore; }
		set { m_bestscore = value; }
	}
	public int	Bonus
	{
		get { return m_bonus; }
		set { m_bonus = value; }
	}
	public int	BonusPercent
	{
		get { return m_bonusPercent; }
		set { m_bonusPercent = value; }
	}
	/// <summary>
	/// LevelFrom and LevelTo each pair with their own percent property; nothing here links the two
	/// pairs.
	/// </summary>
	public int	LevelFrom
	{
		get { return m_level0; }
		set { m_level0 = value; }
	}
	public int	LevelFromPercent
	{
		get { return m_level0Percent; }
		set { m_level0Percent = value; }
	}
	public int	LevelTo
	{
		get { return m_level1; }
		set { m_level1 = value; }
	}
	public int	LevelToPercent
	{
		get { return m_level1Percent; }
		set { m_level1Percent = value; }
	}
	/// <summary>
	/// The flags are set independently of the numbers; nothing here derives LevelUped from
	/// LevelFrom and LevelTo, or BestScored from the scores.
	/// </summary>
	public bool	LevelUped
	{
		get { return m_levelUped; }
		set { m_levelUped = value; }
	}
	public bool	BestScored
	{
		get { return m_bestscored; }
		set { m_bestscored = value; }
	}
	public bool	EpilogueGetted
	{
		get { return m_epiloguegetted; }
		set { m_epiloguegetted = value; }
	}
}
