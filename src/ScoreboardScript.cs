/*
 * Keeps one HUD counter and its shadow copy in step with the shared game values. Each instance's
 * ScoreboardItem decides which named pair of text objects Start looks up. Update then writes the
 * same zero-padded value to both every frame.
 */
using UnityEngine;

public class ScoreboardScript : MonoBehaviour {

		private TextMesh _TextMesh;
		private TextMesh _ShadowMesh;

		public GlobalLogicScript.ScoreboardItems ScoreboardItem;

		// Use this for initialization
		void Start() {

				// The text and shadow objects are found by scene name, once per instance.
				switch (ScoreboardItem) {
				// The Coins item shows the level number.
				case GlobalLogicScript.ScoreboardItems.Coins:
						_TextMesh = GameObject.Find("LevelText").GetComponent<TextMesh>();
						_ShadowMesh = GameObject.Find("LevelTextShadow").GetComponent<TextMesh>();
						break;

				case GlobalLogicScript.ScoreboardItems.Lost:
						_TextMesh = GameObject.Find("LostText").GetComponent<TextMesh>();
						_ShadowMesh = GameObject.Find("LostTextShadow").GetComponent<TextMesh>();
						break;

				case GlobalLogicScript.ScoreboardItems.Rescued:
						_TextMesh = GameObject.Find("RescuedText").GetComponent<TextMesh>();
						_ShadowMesh = GameObject.Find("RescuedTextShadow").GetComponent<TextMesh>();
						break;

				case GlobalLogicScript.ScoreboardItems.Score:
						_TextMesh = GameObject.Find("ScoreText").GetComponent<TextMesh>();
						_ShadowMesh = GameObject.Find("ScoreTextShadow").GetComponent<TextMesh>();
						break;

				case GlobalLogicScript.ScoreboardItems.Remaining:
						_TextMesh = GameObject.Find("AliensText").GetComponent<TextMesh>();
						_ShadowMesh = GameObject.Find("AliensTextShadow").GetComponent<TextMesh>();
						break;
				}
		}

		// Update is called once per frame
		void Update() {

				switch (ScoreboardItem) {
				case GlobalLogicScript.ScoreboardItems.Coins:
						// PadLeft only widens, so 7 becomes "007" and 1234 stays "1234".
						_TextMesh.text = _ShadowMesh.text = GlobalLogicScript.Level.ToString().PadLeft(3, '0');
						break;

				case GlobalLogicScript.ScoreboardItems.Lost:
						_TextMesh.text = _ShadowMesh.text = GlobalLogicScript.AliensLost.ToString().PadLeft(3, '0');
						break;

				case GlobalLogicScript.ScoreboardItems.Remaining:
						_TextMesh.text = _ShadowMesh.text = GlobalLogicScript.AliensRemaining.ToString().PadLeft(3, '0');
						break;

				case GlobalLogicScript.ScoreboardItems.Rescued:
						// Red until AliensSaved reaches RequiredSaved, then green; only the main
						// text is tinted and the shadow keeps its colour.
						if (GlobalLogicScript.AliensSaved < GlobalLogicScript.RequiredSaved) {
								_TextMesh.color = new Color(1, 0, 0, 1);
						} else {
								_TextMesh.color = new Color(0, 1, 0, 1);
						}

						// For example, 4 saved of 10 required shows "004/010".
						_TextMesh.text = _ShadowMesh.text = string.Format("{0}/{1}",
							GlobalLogicScript.AliensSaved.ToString().PadLeft(3, '0'),
							GlobalLogicScript.RequiredSaved.ToString().PadLeft(3, '0'));
						break;

				case GlobalLogicScript.ScoreboardItems.Score:
						// Score is padded to nine digits, so 1500 shows as "000001500".
						_TextMesh.text = _ShadowMesh.text = GlobalLogicScript.Score.ToString().PadLeft(9, '0');
						break;
				}
		}
}
