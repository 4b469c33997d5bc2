/*
 * Turns a finished game's score into a resultSetting and stores it in SystemGlobals. The bonus is
 * level percent of the score. The epilogue unlocks when the level is above 9 and the score is at
 * least 500,000. Score plus bonus then feeds the level table, and the best score, try count and
 * save follow.
 */
using UnityEngine;

public class resultCalc
{
	/// <summary>
	/// Each entry is the points needed to leave a level, indexed by the current level from 0 to 19.
	/// No entry exists for level 20, so level 20 is the top.
	/// </summary>
	static int[] levelUpScore = new int[]
	{
		1500000,4000000,4800000,7000000,8000000,9000000,9500000,15000000,16500000,18000000,
		19800000,21780000,23958000,26353800,28989180,31888098,35076908,38584599,42443058,46687364
	};

	public static void createResult(int score)
	{
		//level test<<
		if (SystemGlobals.forceScore500k)
		{
			SystemGlobals.forceScore500k = false;
			score = 500000;
		}
		//level test>>

		int level = SystemGlobals.UserLevel;

		resultSetting staticResult = new resultSetting();
		staticResult.Score = score;
		staticResult.BestScore = SystemGlobals.UserBestScore;
		staticResult.BonusPercent = level;
		// Integer percent. A score of 1,000,000 at level 5 gives a bonus of 50,000.
		staticResult.Bonus = staticResult.Score * level / 100;
		staticResult.LevelUped = false;
		staticResult.BestScored = false;
		staticResult.EpilogueGetted = false;

		if (!SystemGlobals.UserEpilogue && SystemGlobals.UserLevel > 9 && score >= 500000)
		{
			staticResult.EpilogueGetted = true;
			SystemGlobals.UserEpilogue = true;
			SystemGlobals.UserNewBook = true;
		}

		int userscore = SystemGlobals.UserLevelScore + staticResult.Score + staticResult.Bonus;
		int userlevel = SystemGlobals.UserLevel;
		bool bookupdated = false;

		staticResult.LevelFrom = userlevel;
		if (userlevel < 20)
		{
			staticResult.LevelFromPercent = (int)((float)SystemGlobals.UserLevelScore / levelUpScore[userlevel] * 100);
			// Capped at 99 so the bar never reads full without a level-up.
			if (staticResult.LevelFromPercent > 99) staticResult.LevelFromPercent = 99;
		}
		else
		{
			staticResult.LevelFromPercent = 0;
		}

		// Example: a level score of 1,000,000 at level 0 plus 4,000,000 earned gives 5,000,000.
		// Passing 1,500,000 reaches level 1 with 3,500,000 left, which is below 4,000,000, so the
		// loop stops with LevelToPercent 87. The book page is set only on the first level-up, and
		// only from a level below 10.
		while (userlevel <= 19)
		{
			if (userscore < levelUpScore[userlevel]) break;
			if (!bookupdated && userlevel < 10)
			{
				SystemGlobals.BookCurrentPage = userlevel;
				bookupdated = true;
				SystemGlobals.UserNewBook = true;
			}
			userscore -= levelUpScore[userlevel];
			userlevel++;
			staticResult.LevelUped = true;
		}

		staticResult.LevelTo = userlevel;
		SystemGlobals.UserLevel = userlevel;
		if (userlevel < 20)
		{
			staticResult.LevelToPercent = (int)((float)userscore / levelUpScore[userlevel] * 100);
			if (staticResult.LevelToPercent > 99) staticResult.LevelToPercent = 99;
			SystemGlobals.UserLevelScore = userscore;
		}
		else
		{
			staticResult.LevelToPercent = 0;
			SystemGlobals.UserLevelScore = 0;
		}

		if (SystemGlobals.UserBestScore < score + staticResult.Bonus)
		{
			SystemGlobals.UserBestScore = score + staticResult.Bonus;
			staticResult.BestScored = true;
		}

		SystemGlobals.UserTry++;
		SystemGlobals.saveUserData();

		SystemGlobals.ResultSetting = staticResult;
	}
}
