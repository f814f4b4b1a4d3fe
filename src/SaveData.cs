/*
 * Serializable highscore and total-score pair; its constructor is private.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData {
	SaveData(int highscore, int totalscore) {
		this.highscore = highscore;
		this.totalScore = totalscore;
	}

	public int highscore { get; set; }
	public int totalScore { get; set; }
}
