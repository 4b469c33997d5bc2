/*
 * Shows a level as one or two digit sprites, or a MAX sprite from level 20 up. SetLevel may run
 * before Unity calls Start, so it runs Start first when needed.
 */
using UnityEngine;
using System;

public class resultApple : MonoBehaviour {
	UISprite	m_sprLevelN1;			// レベルの1文字
	UISprite	m_sprLevelN2;			// レベルの2文字
	UISprite	m_sprLevelMax;			// LvMAX
	
	bool		m_init = false;
	
	// Use this for initialization
	void Start () {
		m_sprLevelN1 = gameObject.transform.FindChild("SpriteBigAppleN1").GetComponent("UISprite") as UISprite;
		m_sprLevelN2 = gameObject.transform.FindChild("SpriteBigAppleN2").GetComponent("UISprite") as UISprite;
		m_sprLevelMax = gameObject.transform.FindChild("SpriteBigAppleMax").GetComponent("UISprite") as UISprite;
		
		m_init = true;
	}
	
	/// <summary>
	/// Returns digits lowest first, clamping to the largest value that fits; e.g. 7 with two digits
	/// gives [7,0], and 1234 gives [9,9].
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
	
	public void SetLevel(int level) {
		if (!m_init) {
			Start();
		}
		
		int []	stored;
		
		stored = Int2Digits(level, 2);
		
		// N1 gets the ones digit and N2 the tens digit, because Int2Digits puts the lowest digit
		// at index 0.
		m_sprLevelN1.spriteName = String.Format("result00_num01_0{0}", stored[0]);
		m_sprLevelN2.spriteName = String.Format("result00_num01_0{0}", stored[1]);
		
		if( level >= 20 ) {
			m_sprLevelN1.alpha = 0;
			m_sprLevelN2.alpha = 0;
			m_sprLevelMax.alpha = 1;
		}
		else if( level < 10 ) {
			m_sprLevelN1.alpha = 1;
			m_sprLevelN2.alpha = 0;
			m_sprLevelMax.alpha = 0;
			// With no tens digit shown, the ones digit sits at x 0; for 10 to 19 it moves to x 24
			// to make room for N2.
			m_sprLevelN1.transform.localPosition = new Vector3(0, -17, 0);
		}
		else {
			m_sprLevelN1.alpha = 1;
			m_sprLevelN2.alpha = 1;
			m_sprLevelMax.alpha = 0;
			m_sprLevelN1.transform.localPosition = new Vector3(24, -17, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
