/*
 * Title-screen start button. Start loads the saved records and resets the game. Each frame, once
 * the button falls below y = -3 it is frozen and made opaque. Escape quits, and Enter or a mouse
 * click starts level 1 through StartGame; hovering swaps the sprite.
 */
using UnityEngine;

public class StartButtonScript : MonoBehaviour {
	private SpriteRenderer _Renderer;

	public Sprite OnSprite;
	public Sprite OffSprite;

	// Use this for initialization
	void Start () {
		_Renderer = this.gameObject.GetComponent<SpriteRenderer>();

		GlobalLogicScript.LoadRecords();
		GlobalLogicScript.ResetGame();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.transform.localPosition.y < -3.0f) {
			// Kinematic mode takes the button out of physics, so it stays where it landed.
			this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			
			_Renderer.color = new Color(1,1,1,1);
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			StartGame();
			
		}
	}

	void OnMouseEnter() {
	
		_Renderer.sprite = OnSprite;

	}

	void OnMouseExit() {
	
		_Renderer.sprite = OffSprite;

	}

	void OnMouseDown() {
	
		StartGame();

	}

	void StartGame() {

		// Level is set to 0 because NextLevel is called right after.
		GlobalLogicScript.Level = 0;
		GlobalLogicScript.NextLevel();
	}

}
