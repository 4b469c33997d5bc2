/*
 * Shows result-screen numbers with one sprite per decimal place: score and best score in nine
 * places, bonus in seven, and bonus percentage, apple level and level percentage in two. Start
 * caches every child sprite by name. Each setter splits its value with Int2Digits and sets each
 * sprite's spriteName to the matching digit image. SetParameters runs Start itself when it has not
 * run yet, so it works right after the object is created; SetScore and SetBonus need Start to have
 * run first. The level gauge also resizes a bar, moves the apple marker and shows or hides the
 * percentage label.
 */
using UnityEngine;

public class resultScore : MonoBehaviour {
	
	private UISprite 	m_sprScoreN1;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN2;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN3;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN4;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN5;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN6;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN7;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN8;				//!< テキスト用スプライト
	private UISprite 	m_sprScoreN9;				//!< テキスト用スプライト

	private UISprite 	m_sprBestScoreN1;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN2;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN3;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN4;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN5;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN6;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN7;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN8;			//!< テキスト用スプライト
	private UISprite 	m_sprBestScoreN9;			//!< テキスト用スプライト

	private UISprite 	m_sprBonusN1;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN2;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN3;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN4;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN5;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN6;				//!< テキスト用スプライト
	private UISprite 	m_sprBonusN7;				//!< テキスト用スプライト

	private UISprite 	m_sprBonusPercentageN1;		//!< テキスト用スプライト
	private UISprite 	m_sprBonusPercentageN2;		//!< テキスト用スプライト

	private GameObject 	m_goApple;					//!< りんごオブジェクト
	private UISprite 	m_sprAppleLevelN1;			//!< テキスト用スプライト
	private UISprite 	m_sprAppleLevelN2;			//!< テキスト用スプライト
	private UISprite 	m_sprAppleLevelMax;			//!< テキスト用スプライト

	private GameObject 	m_goPercentage;				//!< パーセントオブジェクト
	private UISprite 	m_sprLevelPercentageN1;		//!< テキスト用スプライト
	private UISprite 	m_sprLevelPercentageN2;		//!< テキスト用スプライト
	private UISprite 	m_sprLevelBar;				//!< ゲージ用スプライト

	/// <summary>
	/// Set at the end of Start, so SetParameters knows whether the sprite lookups still have to be
	/// done.
	/// </summary>
	private bool		m_init;
	
	private int			m_score;
	private int			m_bonus;
	private int			m_bestscore;

	/// <summary>
	/// These return the raw value last passed in, before it is clamped to the number of places
	/// shown.
	/// </summary>
	public int	Score{
		get { return m_score; }
	}
	public int	Bonus{
		get { return m_bonus; }
	}
	public int	BestScore{
		get { return m_bestscore; }
	}

	// Use this for initialization
	void Start () {
		// Each lookup expects the named child to exist; if FindChild finds nothing, the
		// GetComponent call on its result throws.
		m_sprScoreN1			 = gameObject.transform.FindChild( "SpriteF1ScoreN1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN2			 = gameObject.transform.FindChild( "SpriteF1ScoreN2" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN3			 = gameObject.transform.FindChild( "SpriteF1ScoreN3" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN4			 = gameObject.transform.FindChild( "SpriteF1ScoreN4" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN5			 = gameObject.transform.FindChild( "SpriteF1ScoreN5" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN6			 = gameObject.transform.FindChild( "SpriteF1ScoreN6" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN7			 = gameObject.transform.FindChild( "SpriteF1ScoreN7" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN8			 = gameObject.transform.FindChild( "SpriteF1ScoreN8" ).GetComponent( "UISprite" ) as UISprite;
		m_sprScoreN9			 = gameObject.transform.FindChild( "SpriteF1ScoreN9" ).GetComponent( "UISprite" ) as UISprite;
		
		m_sprBestScoreN1		 = gameObject.transform.FindChild( "SpriteF1BScoreN1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN2		 = gameObject.transform.FindChild( "SpriteF1BScoreN2" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN3		 = gameObject.transform.FindChild( "SpriteF1BScoreN3" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN4		 = gameObject.transform.FindChild( "SpriteF1BScoreN4" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN5		 = gameObject.transform.FindChild( "SpriteF1BScoreN5" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN6		 = gameObject.transform.FindChild( "SpriteF1BScoreN6" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN7		 = gameObject.transform.FindChild( "SpriteF1BScoreN7" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN8		 = gameObject.transform.FindChild( "SpriteF1BScoreN8" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBestScoreN9		 = gameObject.transform.FindChild( "SpriteF1BScoreN9" ).GetComponent( "UISprite" ) as UISprite;
		
		m_sprBonusN1			 = gameObject.transform.FindChild( "SpriteF1BonusN1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN2			 = gameObject.transform.FindChild( "SpriteF1BonusN2" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN3			 = gameObject.transform.FindChild( "SpriteF1BonusN3" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN4			 = gameObject.transform.FindChild( "SpriteF1BonusN4" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN5			 = gameObject.transform.FindChild( "SpriteF1BonusN5" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN6			 = gameObject.transform.FindChild( "SpriteF1BonusN6" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusN7			 = gameObject.transform.FindChild( "SpriteF1BonusN7" ).GetComponent( "UISprite" ) as UISprite;
		
		m_sprBonusPercentageN1	 = gameObject.transform.FindChild( "SpriteF1BonusPercentageN1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprBonusPercentageN2	 = gameObject.transform.FindChild( "SpriteF1BonusPercentageN2" ).GetComponent( "UISprite" ) as UISprite;

		// Paths with a slash reach into the children of F1Apple and F1Percentage.
		m_goApple				 = gameObject.transform.FindChild( "F1Apple" ).gameObject;
		m_sprAppleLevelN1		 = gameObject.transform.FindChild( "F1Apple/SpriteF1AppleNum1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprAppleLevelN2		 = gameObject.transform.FindChild( "F1Apple/SpriteF1AppleNum2" ).GetComponent( "UISprite" ) as UISprite;
		m_sprAppleLevelMax		 = gameObject.transform.FindChild( "F1Apple/SpriteF1AppleMax" ).GetComponent( "UISprite" ) as UISprite;

		m_goPercentage			 = gameObject.transform.FindChild( "F1Percentage" ).gameObject;
		m_sprLevelPercentageN1	 = gameObject.transform.FindChild( "F1Percentage/SpriteF1PercentN1" ).GetComponent( "UISprite" ) as UISprite;
		m_sprLevelPercentageN2	 = gameObject.transform.FindChild( "F1Percentage/SpriteF1PercentN2" ).GetComponent( "UISprite" ) as UISprite;
		m_sprLevelBar			 = gameObject.transform.FindChild( "SlicedSpriteF1Bar" ).GetComponent( "UISprite" ) as UISprite;
		
		m_init = true;
		
	}
	
	/// <summary>
	/// Returns the digits with the ones place at index 0. Example: 1234 in 9 places gives
	/// work[3]=1, work[2]=2, work[1]=3, work[0]=4, and 0 in every higher place.
	/// </summary>
	int[]	Int2Digits( int num, int digitCnt ){
		int[] work = new int[digitCnt];
		// Values above the largest that fits, such as 999999999 for nine places, are clamped, so
		// every place shows 9.
		int maxNum = (int)Mathf.Pow( 10.0f, digitCnt ) - 1 ;
		
		if( num > maxNum ){
			num = maxNum;
		}
		int above = 0;
		// Walks from the highest place down: each place takes what remains after subtracting the
		// higher places already found.
		for( int digit = digitCnt-1; digit >= 0; digit-- ){
			int pow = (int)Mathf.Pow( 10.0f, digit );
			work[digit] = ( num - above )/ pow;
			above += pow * work[digit];
		}
		return work;
	}
	
	/// <summary>
	/// N1 gets digits[0], so it shows the ones place and N9 the hundred-millions place. A digit of
	/// 4 becomes the name result00_num00_04.
	/// </summary>
	public void	SetScore(int score){
		m_score = score;
		
		int[] digits = Int2Digits( score, 9 );
		
		m_sprScoreN1.spriteName	 = string.Format( "result00_num00_0{0}", digits[0] );
		m_sprScoreN2.spriteName	 = string.Format( "result00_num00_0{0}", digits[1] );
		m_sprScoreN3.spriteName	 = string.Format( "result00_num00_0{0}", digits[2] );
		m_sprScoreN4.spriteName	 = string.Format( "result00_num00_0{0}", digits[3] );
		m_sprScoreN5.spriteName	 = string.Format( "result00_num00_0{0}", digits[4] );
		m_sprScoreN6.spriteName	 = string.Format( "result00_num00_0{0}", digits[5] );
		m_sprScoreN7.spriteName	 = string.Format( "result00_num00_0{0}", digits[6] );
		m_sprScoreN8.spriteName	 = string.Format( "result00_num00_0{0}", digits[7] );
		m_sprScoreN9.spriteName	 = string.Format( "result00_num00_0{0}", digits[8] );
	}

	/// <summary>
	/// Same layout as SetScore, using the num12 digit set.
	/// </summary>
	public void	SetBestScore(int bestscore){
		m_bestscore = bestscore;
		
		int[] digits = Int2Digits( bestscore, 9 );
		
		m_sprBestScoreN1.spriteName	 = string.Format( "result00_num12_0{0}", digits[0] );
		m_sprBestScoreN2.spriteName	 = string.Format( "result00_num12_0{0}", digits[1] );
		m_sprBestScoreN3.spriteName	 = string.Format( "result00_num12_0{0}", digits[2] );
		m_sprBestScoreN4.spriteName	 = string.Format( "result00_num12_0{0}", digits[3] );
		m_sprBestScoreN5.spriteName	 = string.Format( "result00_num12_0{0}", digits[4] );
		m_sprBestScoreN6.spriteName	 = string.Format( "result00_num12_0{0}", digits[5] );
		m_sprBestScoreN7.spriteName	 = string.Format( "result00_num12_0{0}", digits[6] );
		m_sprBestScoreN8.spriteName	 = string.Format( "result00_num12_0{0}", digits[7] );
		m_sprBestScoreN9.spriteName	 = string.Format( "result00_num12_0{0}", digits[8] );
	}

	/// <summary>
	/// Seven places, so a bonus above 9999999 shows as all nines.
	/// </summary>
	public void	SetBonus(int bonus){
		m_bonus = bonus;
		
		int[] digits = Int2Digits( bonus, 7 );
		
		m_sprBonusN1.spriteName	 = string.Format( "result00_num10_0{0}", digits[0] );
		m_sprBonusN2.spriteName	 = string.Format( "result00_num10_0{0}", digits[1] );
		m_sprBonusN3.spriteName	 = string.Format( "result00_num10_0{0}", digits[2] );
		m_sprBonusN4.spriteName	 = string.Format( "result00_num10_0{0}", digits[3] );
		m_sprBonusN5.spriteName	 = string.Format( "result00_num10_0{0}", digits[4] );
		m_sprBonusN6.spriteName	 = string.Format( "result00_num10_0{0}", digits[5] );
		m_sprBonusN7.spriteName	 = string.Format( "result00_num10_0{0}", digits[6] );
	}
	
	/// <summary>
	/// Two places, so 100 or more shows 99. Uses the same num10 digit set as the bonus.
	/// </summary>
	void	SetBonusPercentage( int percentage ){
		int[] digits = Int2Digits( percentage, 2 );
		
		m_sprBonusPercentageN1.spriteName	 = string.Format( "result00_num10_0{0}", digits[0] );
		m_sprBonusPercentageN2.spriteName	 = string.Format( "result00_num10_0{0}", digits[1] );
	}
	
	/// <summary>
	/// Example: level 7 gives digits [7,0] and shows only the ones sprite at x 0. Level 15 gives
	/// [5,1], shows both sprites and shifts the ones sprite to x 10. Level 20 or above shows only
	/// the max sprite.
	/// </summary>
	void	SetAppleLevel( int level ){
		int[] digits = Int2Digits( level, 2 );
		
		m_sprAppleLevelN1.spriteName	 = string.Format( "result00_num11_0{0}", digits[0] );
		m_sprAppleLevelN2.spriteName	 = string.Format( "result00_num11_0{0}", digits[1] );
		
		// Checked first, so the digit sprites stay hidden from 20 up, even though their names were
		// already set.
		if( level >= 20 ){
			m_sprAppleLevelN1.alpha		 = 0.0f;
			m_sprAppleLevelN2.alpha		 = 0.0f;
			m_sprAppleLevelMax.alpha	 = 1.0f;
		}else if( digits[1] == 0 ){
			m_sprAppleLevelN1.alpha		 = 1.0f;
			m_sprAppleLevelN2.alpha		 = 0.0f;
			m_sprAppleLevelMax.alpha	 = 0.0f;
			m_sprAppleLevelN1.transform.localPosition	 = new Vector3( 0, 0, 0 );
		}else{
			m_sprAppleLevelN1.alpha		 = 1.0f;
			m_sprAppleLevelN2.alpha		 = 1.0f;
			m_sprAppleLevelMax.alpha	 = 0.0f;
			m_sprAppleLevelN1.transform.localPosition	 = new Vector3( 10, 0, 0 );
		}
	}
	
	/// <summary>
	/// Draws the percentage digits, stretches the bar and moves the apple to the bar's end.
	/// </summary>
	void	SetLevelPercentage( int percentage ){
		int[] digits = Int2Digits( percentage, 2 );
		
		// Integer math: 50% gives 80, and 99% gives 158.
		int barpos = 160 * percentage/100;
		
		m_sprLevelPercentageN1.spriteName	 = string.Format( "result00_num10_0{0}", digits[0] );
		m_sprLevelPercentageN2.spriteName	 = string.Format( "result00_num10_0{0}", digits[1] );
		// At 50% the bar is 102 wide and the apple sits at x 200. At 0% they are 22 and 120.
		m_sprLevelBar.transform.localScale	 = new Vector3( 22+barpos, 40, 1 );
		m_goApple.transform.localPosition	 = new Vector3( 120+barpos, 427, 0 );
		
		// The percentage label is shown only from 50% up.
		if( percentage >= 50 ){
			m_goPercentage.SetActive( true );
		}else{
			m_goPercentage.SetActive( false );
		}
	}
	
	/// <summary>
	/// Takes level*100+percent. Example: 1237 gives level 12 at 37%.
	/// </summary>
	public void	SetLevelGauge(int levelgauge){
		int level				 = levelgauge / 100;
		int percentage			 = levelgauge % 100;

		SetAppleLevel( level );
		SetLevelPercentage( percentage );
	}
	
	/// <summary>
	/// Draws only the best score, bonus percentage and level gauge. A percentage of 100 or more
	/// carries into the level through the packing: level 3 with 120 becomes level 4 at 20%.
	/// </summary>
	public void	SetParameters( int bestscore, int bonusPercentage , int level, int percentage ){
		
		// Covers calls made before Unity has run Start on this component.
		if( !m_init ){
			Start();
		}
		
		SetBestScore( bestscore);
		SetBonusPercentage( bonusPercentage );
		SetLevelGauge( level * 100 + percentage );
	}

	// Update is called once per frame
	void Update () {}
}
