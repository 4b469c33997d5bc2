/*
 * Shows a best score as nine digit sprites, always padded with leading zeros. SetScore looks the
 * sprites up through Start if Unity has not run it yet. The m_init flag keeps that lookup from
 * repeating.
 */
using UnityEngine;
using System;

public class resultBestScore : MonoBehaviour {
	UISprite	m_sprBestScoreN1;		// ベストスコアの1文字目
	UISprite	m_sprBestScoreN2;
	UISprite	m_sprBestScoreN3;
	UISprite	m_sprBestScoreN4;
	UISprite	m_sprBestScoreN5;
	UISprite	m_sprBestScoreN6;
	UISprite	m_sprBestScoreN7;
	UISprite	m_sprBestScoreN8;
	UISprite	m_sprBestScoreN9;		// ベストスコアの9文字目
	
	bool		m_init = false;
	
	// Use this for initialization
	void Start () {
		m_sprBestScoreN1 = gameObject.transform.FindChild("SpriteG2BScoreN1").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN2 = gameObject.transform.FindChild("SpriteG2BScoreN2").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN3 = gameObject.transform.FindChild("SpriteG2BScoreN3").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN4 = gameObject.transform.FindChild("SpriteG2BScoreN4").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN5 = gameObject.transform.FindChild("SpriteG2BScoreN5").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN6 = gameObject.transform.FindChild("SpriteG2BScoreN6").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN7 = gameObject.transform.FindChild("SpriteG2BScoreN7").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN8 = gameObject.transform.FindChild("SpriteG2BScoreN8").GetComponent("UISprite") as UISprite;
		m_sprBestScoreN9 = gameObject.transform.FindChild("SpriteG2BScoreN9").GetComponent("UISprite") as UISprite;
		
		m_init = true;
	}
	
	/// <summary>
	/// Walks from the highest power of ten down and stores each digit at its power's index, so
	/// index 0 holds the ones digit. Input above 10^digitCnt - 1 is clamped first. For example,
	/// 12345 with nine digits gives [5,4,3,2,1,0,0,0,0].
	/// </summary>
	int[] Int2Digits(int num, int digitCnt) {
		int[]	digits = new int[digitCnt];
		
		int calced;
		int ceil;
		
		int maxVal;
		
		// 最大値を設定
		maxVal = (int)Mathf.Pow(10, digitCnt) - 1;
		
		// 最大値を超えていたら変換
		if (num > maxVal) {
			num = maxVal;
		}
		
		calced = 0;
		for (int i = digitCnt - 1; i >= 0; i--) {
			ceil = (int)Mathf.Pow(10, i);
			digits[i] = (num - calced) / ceil;
			
			calced += ceil * digits[i];
		}
		
		return digits;
	}
	
	public void SetScore(int score) {
		// Lets another script set the score before this object's Start has run.
		if (!m_init) {
			Start();
		}
		
		int []	stored;
		
		stored = Int2Digits(score, 9);
		
		// N1 shows the ones digit and N9 the highest digit. With the example above, N6 to N9 show
		// 0.
		m_sprBestScoreN1.spriteName = String.Format("result00_num01_0{0}", stored[0]);
		m_sprBestScoreN2.spriteName = String.Format("result00_num01_0{0}", stored[1]);
		m_sprBestScoreN3.spriteName = String.Format("result00_num01_0{0}", stored[2]);
		m_sprBestScoreN4.spriteName = String.Format("result00_num01_0{0}", stored[3]);
		m_sprBestScoreN5.spriteName = String.Format("result00_num01_0{0}", stored[4]);
		m_sprBestScoreN6.spriteName = String.Format("result00_num01_0{0}", stored[5]);
		m_sprBestScoreN7.spriteName = String.Format("result00_num01_0{0}", stored[6]);
		m_sprBestScoreN8.spriteName = String.Format("result00_num01_0{0}", stored[7]);
		m_sprBestScoreN9.spriteName = String.Format("result00_num01_0{0}", stored[8]);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
