/*
 * Rewrites its TextMesh every frame with a two-line summary of the shared Records: high score,
 * highest level, total rescued and total lost.
 */
using UnityEngine;

public class StatusScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

		// The component is fetched on every call, so the text always shows the current Records.
		this.gameObject.GetComponent<TextMesh>().text = string.Format("RECORDS\r\nSCORE: {0}   LEVEL: {1}   RESCUED: {2}   LOST: {3}"
		                                                              , GlobalLogicScript.Records.HighScore
		                                                              , GlobalLogicScript.Records.HighestLevelReached
		                                                              , GlobalLogicScript.Records.TotalRescued
		                                                              , GlobalLogicScript.Records.TotalLost);
	}
}
