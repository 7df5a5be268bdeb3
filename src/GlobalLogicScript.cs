/*
 * Holds the game's shared state in static fields that scripts read and write across scene loads,
 * along with the scoring and level-progression rules. A Record of best results is read from and
 * written to records.dat in Application.persistentDataPath. LoadRecords has to run before
 * RescueAlien, LoseAlien or NextLevel, because they use Records outside any try block. RescueAlien
 * and LoseAlien adjust counts and score, save whenever a best is beaten, and end the level when
 * the remaining count reaches zero. NextLevel derives the next level's difficulty and loads the
 * intro scene.
 */
using UnityEngine;
using System.IO;

public class GlobalLogicScript : MonoBehaviour {
	
		public enum ScoreboardItems {
				Score,
				Rescued,
				Lost,
				Remaining,
				Coins
		}

		public enum GameStates {
				MainMenu,
				ConfigurationMenu,
				LevelIntro,
				Running,
				Paused,
				LevelSelectMenu,
				LevelComplete,
				GameOver,
				UpgradeMenu,
				AttractMode
		}

		public enum AlienModes {
				Standing,
				Beaming,
				Falling,
				Walking,
				Waving,
				BeingShot,
				Dead
		}
	
		public enum BeamModes {
				None,
				Extending,
				Extended,
				Beaming,
				Retracting,
				Retracted
		}
	
		public enum AgentModes {
				Inactive,
				Exiting,
				Standing,
				Shooting,
				Walking,
				ShootingUFO
		}

		public enum SatelliteModes {
			Circular,
			Vertical
		}

		/// <summary>
		/// Frame01 has no case for Forever, so that mode keeps adding the rotation step with no
		/// limit.
		/// </summary>
		public enum RotationAnimations {
			Never,
			Once,
			Repeat,
			Forever,
			Reverse
	}

		public static float MovementDirection = 0.0f;

		public static int BackgroundDelta = 1;

		public static int LastBackgroundIndex = 0;

		public static int AliensSaved = 0;
		public static int AliensLost = 0;
		public static int AliensToSave = 25;
		public static int AliensRemaining = 25;

		public static int Score = 0;   

		public static GameStates GameState = GameStates.MainMenu;

		public static float MinWorldX = -440.0f;
		public static float MaxWorldX = 440.0f;
		public static float MaxWorldXPlus1 = 441.0f;

		public static int CurrentActiveAgents = 0;

		public static Record Records = null;

		public static float SkyAlpha = 0.5f;

		public static int RequiredSaved = 1;

		public static int AgentReactionPercent = 50;

		public static int TotalAgentsThisLevel = 15;

		public static float AgencyActionRate = 2.0f;
		public static int AgencyCount = 3;

		public static int AgentAggressionIndex = 42;
		public static float AgentFireRate = 1.2f;

		public static int TotalSaved = 0;
		public static int TotalLost = 0;

		public static float AbductionBeamSpeed = 0.040f;
	
		public static BeamModes BeamMode = BeamModes.None;

		public static float MovementSpeed = 0.5f;

		public static int Level = 0;

		public static int AgentsGunDamage = 25;
		
		// Use this for initialization
		void Start () {
		
		}
	
		/// <summary>
		/// Records is replaced before reading, so a missing or unreadable file leaves default
		/// values. The file must hold four colon-separated integers in the order SaveRecords writes
		/// them; otherwise nothing is copied.
		/// </summary>
		public static void LoadRecords() {
				Records = new Record();
	
			Debug.Log("Loading Record Data");
			
				try {
						using(FileStream _FileStream = System.IO.File.Open(string.Format("{0}/records.dat", Application.persistentDataPath), FileMode.Open)) {
								StreamReader _StreamReader = new StreamReader(_FileStream);

								string _serializedData = _StreamReader.ReadToEnd();

								string[] _parsedData = _serializedData.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);

								if (_parsedData.Length == 4) {

										// A parse error partway through keeps the fields already
										// set and is only logged.
										Records.HighestLevelReached = int.Parse(_parsedData[0]);
										Records.HighScore = int.Parse(_parsedData[1]);
										Records.TotalRescued = int.Parse(_parsedData[2]);
										Records.TotalLost = int.Parse(_parsedData[3]);

								}

								_FileStream.Close();
						}									
					
				} catch (System.Exception _exception) {

						Debug.Log(_exception.Message);

					}						
		}
	
		/// <summary>
		/// FileMode.Create truncates any earlier file. A null Records throws inside the try and is
		/// only logged, so nothing is written.
		/// </summary>
		public static void SaveRecords() {

			Debug.Log("Saving Record Data");

				try {
						string _serializedData = string.Format("{0}:{1}:{2}:{3}", Records.HighestLevelReached, Records.HighScore, Records.TotalRescued, Records.TotalLost);

						using (FileStream _FileStream = System.IO.File.Open(string.Format("{0}/records.dat", Application.persistentDataPath), FileMode.Create)) {
					
								StreamWriter _StreamWriter = new StreamWriter(_FileStream);

								_StreamWriter.Write(_serializedData);
								_StreamWriter.Flush();

								_FileStream.Flush();
								_FileStream.Close();
						}

				} catch (System.Exception _exception) {

						Debug.Log(_exception.Message);
				}
		}
	
	   public static void RescueAlien(AudioClip clip, GameObject alien) {		
		
				GameObject.Find("Screen").GetComponent<AudioSource>().PlayOneShot(clip);

				// Score, Rescued, Remaining Alien Count:
				AliensSaved++;
				TotalSaved++;
				// Records may be saved twice in one rescue, once for the total and once for the
				// high score.
				if (TotalSaved > Records.TotalRescued) {
						Records.TotalRescued = TotalSaved;
						GlobalLogicScript.SaveRecords();
				}
				AliensRemaining--;

				// Global Score:
				Score += 25;
				
				if (Score > Records.HighScore) {
					Records.HighScore = Score;
					GlobalLogicScript.SaveRecords();
				}

				Destroy(alien);
				
				// Checks for exactly zero, so it fires on the call that takes the last alien. A
				// win needs AliensSaved to be at least RequiredSaved, and the result is shown by
				// making the matching sprite opaque.
				if (AliensRemaining == 0) {
						if (BeamMode == BeamModes.Extended) {
								BeamMode = BeamModes.Retracting;
						}

						if (AliensSaved >= RequiredSaved) {
						
								GameObject.Find("LevelCompleteSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

								GameState = GameStates.LevelComplete;

						}
						else {
						
								GameObject.Find("GameOverSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

								GameState = GameStates.GameOver;
						}
						
				}			
		}
	
	   public static void LoseAlien(GameObject alien) {

				// Score, Lost, Remaining Alien Count:
				AliensLost++;
				TotalLost++;
				if (TotalLost > Records.TotalLost) {
						Records.TotalLost = TotalLost;
						GlobalLogicScript.SaveRecords();
				}
				// A loss costs 5 points, so Score can go below zero; HighScore is not checked
				// here.
				AliensRemaining--;

				// Global Score:
				Score -= 5;
				
				Destroy(alien);
				
				if (AliensRemaining == 0) {
						if (BeamMode == BeamModes.Extended) {
								BeamMode = BeamModes.Retracting;
						}
						
						if (AliensSaved >= RequiredSaved) {

								GameObject.Find("LevelCompleteSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

								GameState = GlobalLogicScript.GameStates.LevelComplete;

						}
						else {

								GameObject.Find("GameOverSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

								GameState = GlobalLogicScript.GameStates.GameOver;

						}
				}				
		}
	
		public static void ResetGame() {
		
				// Level 0 makes the next NextLevel call start at level 1.
				Level = 0;
				
				Score = 0; 			
		}
		
		public static void NextLevel() {
			

				Level++;

				if (Level > Records.HighestLevelReached) {

						Records.HighestLevelReached = Level;

						GlobalLogicScript.SaveRecords();

				}

				// Integer division is used throughout. At level 7 this gives 14 aliens, 2
				// required, 1 agency, 3 agents, aggression 70 and gun damage 7. At level 1, the
				// floors of 1 lift the required and agency counts from 0.
				AliensToSave = 2 * Level;
				RequiredSaved = AliensToSave / 5;
				if (RequiredSaved < 1) { 
						RequiredSaved = 1;
				}

				AgencyCount = Level / 5;
				if (AgencyCount < 1) {
						AgencyCount = 1;
				}

				// This count is not floored, so levels 0 and 1 get no agents.
				TotalAgentsThisLevel = Level / 2;

				AliensLost = 0;
				AliensSaved = 0;
				CurrentActiveAgents = 0;
				
				AliensRemaining= AliensToSave;					

				AgentAggressionIndex = Level * 20 / 2;

				AgentsGunDamage = Level;

				// Loads the scene by name; the static fields set above survive the scene change.
				Application.LoadLevel("ReadySetGoScene");
		}
	
		// Update is called once per frame
		void Update () {

		}
}
