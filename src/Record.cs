/*
 * Holds the record figures: high score, highest level, total rescued and total lost.
 */
using UnityEngine;

public class Record {
	public int HighScore;
	public int HighestLevelReached;
	public int TotalRescued;
	public int TotalLost;
}
