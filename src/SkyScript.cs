using UnityEngine;

public class SkyScript : MonoBehaviour {

	private SpriteRenderer _SpriteRenderer;

	// Use this for initialization
	void Start () {
		_SpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused) {
			return;
		}

		_SpriteRenderer.color = new Color(1,1,1,GlobalLogicScript.SkyAlpha);
	}
}
