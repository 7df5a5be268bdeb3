/*
 * Runs the play scene. Start marks the game Running, hides the end sprites and builds the world
 * across MinWorldX to MaxWorldXPlus1. Clouds and mountains are placed at random gaps, three layers
 * are tiled every 11 units, and aliens and agencies get random X positions. Update reads Cancel at
 * a throttled rate to pause, resume or leave. It cycles the Paused sprite colour and writes the
 * shared MovementDirection from the horizontal axis. In end states any key goes on to the title
 * screen or the next level.
 */
using UnityEngine;

public class PlayScript : MonoBehaviour {

	public GameObject Mountain;
	public GameObject Cloud;
	public GameObject Middleground;
	public GameObject Foreground;
	public GameObject Ground;
	public GameObject Alien;
	public GameObject Agency;

	public bool CameraTestMode = false;
	public GameObject CenterLine;
	/// <summary>
	/// Set only in CameraTestMode, and Update reads it only in that mode.
	/// </summary>
	private GameObject _CenterLine;

	public float SpinRate;
	/// <summary>
	/// Time after which Cancel is read again; -1 lets the first frame read it.
	/// </summary>
	private float _NextSpin = -1;

	public float ColorCycleRate;
	/// <summary>
	/// Time of the next Paused colour change; -1 changes it on the first paused frame.
	/// </summary>
	private float _NextColorCycle = -1;

	private SpriteRenderer _PausedRenderer; 

	// Use this for initialization
	void Start () {
		// The seed is the whole seconds since the game started, so scenes loaded within the same
		// second get the same layout.
		Random.seed = (int)Time.time;

		GlobalLogicScript.GameState = GlobalLogicScript.GameStates.Running;

		GameObject.Find("LevelCompleteSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

		GameObject.Find("GameOverSprite").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

		_PausedRenderer = GameObject.Find("Paused").GetComponent<SpriteRenderer>();


		if (CameraTestMode) {
			
			_CenterLine = Instantiate(CenterLine, new Vector3(0, 0, -9), new Quaternion()) as GameObject;
		}
		
		// A new gap is drawn every iteration, so clouds sit between 0.5 and 10 units apart.
		for (float X = GlobalLogicScript.MinWorldX; X < GlobalLogicScript.MaxWorldXPlus1; X += UnityEngine.Random.Range(0.5f, 10.0f)) {

			float Y = UnityEngine.Random.Range(1.0f,5.0f);

			Instantiate(Cloud, new Vector3(X, Y, -5.0f), new Quaternion());
			
		}
		
		for (float X = GlobalLogicScript.MinWorldX; X < GlobalLogicScript.MaxWorldXPlus1; X += UnityEngine.Random.Range(1.5f, 10.0f)) {
			
			float Y = 2.0f;
			
			Instantiate(Mountain, new Vector3(X, Y, -2.0f), new Quaternion());

		}

		// Fixed 11-unit steps tile this layer and the next two; each layer has its own z so the
		// layers stack in a fixed order.
		for (float X = GlobalLogicScript.MinWorldX; X < GlobalLogicScript.MaxWorldXPlus1; X += 11) {
			
			float Y = 1.2f;
			
			Instantiate(Middleground, new Vector3(X, Y, -3.0f), new Quaternion());
		}

		for (float X = GlobalLogicScript.MinWorldX; X < GlobalLogicScript.MaxWorldXPlus1; X += 11) {
			
			float Y = -3.2f;
			
			Instantiate(Ground, new Vector3(X, Y, -5.00f), new Quaternion());
			
		}

		for (float X = GlobalLogicScript.MinWorldX; X < GlobalLogicScript.MaxWorldXPlus1; X += 11) {
			
			float Y = 0.00f;
			
			Instantiate(Foreground, new Vector3(X, Y, -4.0f), new Quaternion());
			
		}

		for (int i = 0; i < GlobalLogicScript.AliensToSave; i++) {

			float Y = -3.8f;
			// Aliens may overlap, since each X is drawn on its own.
			float X = UnityEngine.Random.Range(GlobalLogicScript.MinWorldX, GlobalLogicScript.MaxWorldX);
			
			Instantiate(Alien, new Vector3(X, Y, -6.0f), new Quaternion());
			
		}

		for (int i = 0; i < GlobalLogicScript.AgencyCount; i++) {
			
			float Y = -2.0f;
			float X = UnityEngine.Random.Range(GlobalLogicScript.MinWorldX, GlobalLogicScript.MaxWorldX);
			
			Instantiate(Agency, new Vector3(X, Y, -7.0f), new Quaternion());
			
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Cancel is read at most once every SpinRate + 0.2 seconds, so holding it does not toggle
		// pause every frame; with SpinRate 0.3 it toggles at most every 0.5 s.
		if (Time.time >= _NextSpin) {
			_NextSpin = Time.time + SpinRate + 0.2f;
		
			if (Input.GetButton("Cancel")) {

				if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.GameOver || GlobalLogicScript.GameState == GlobalLogicScript.GameStates.AttractMode) {			

					Application.LoadLevel("TitleScene");

				}
				else if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.LevelComplete) {		

					Application.LoadLevel("UpgradeScene");
					
				}
				else if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused) {
					GlobalLogicScript.GameState = GlobalLogicScript.GameStates.Running;
				
				}
				else if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Running) {
					GlobalLogicScript.GameState = GlobalLogicScript.GameStates.Paused;					
				}
			}
		}

		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused) {
		
			// Red stays at 1 and green and blue are random, so the tint changes every
			// ColorCycleRate seconds.
			if (Time.time >= _NextColorCycle) {

				_PausedRenderer.color = new Color(1, Random.Range(0.0f, 1.0f),  Random.Range(0.0f, 1.0f), 1);

				_NextColorCycle = Time.time + ColorCycleRate;
			}
		}
		else {

			// Makes the Paused sprite fully transparent whenever the game is not paused.
			_PausedRenderer.color = new Color(1, 1, 1, 0);

		}

		// Test mode moves the camera and centre line by the raw axis, whatever the game state.
		if (CameraTestMode) {
			
			float X = this.gameObject.transform.localPosition.x + Input.GetAxis("Horizontal");
			
			this.gameObject.transform.localPosition = new Vector3(X, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
			_CenterLine.transform.localPosition = new Vector3(X, _CenterLine.transform.localPosition.y, _CenterLine.transform.localPosition.z);
			
			Debug.LogFormat("X:{0}", X);
		}
		else if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Running) {

			// Movement is held at zero while any beam mode is active.
			if (GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.None) {
				GlobalLogicScript.MovementDirection = Input.GetAxis("Horizontal");
			} else {
				GlobalLogicScript.MovementDirection = 0.0f;
			}
		}
		else {

			// In every state other than Running, movement stops.
			GlobalLogicScript.MovementDirection = 0.0f;

			// Any key sends GameOver to the title scene and LevelComplete to NextLevel; Paused
			// ignores it, because only Cancel resumes.
			if (Input.anyKeyDown) {

				if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.GameOver) {				

					Application.LoadLevel("TitleScene");

				}
				else if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.LevelComplete) {
				
					GlobalLogicScript.NextLevel();

				}			
			}
		}
	}
}
