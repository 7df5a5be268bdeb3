/*
 * Drifts a cloud sideways at a small constant speed each frame and does nothing while the shared
 * game state is Paused; Start picks that speed and a random tilt about the z axis.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour {
	private float _MoveSpeed = 0;

	// Use this for initialization
	void Start () {

		// Rerolls until the speed is nonzero, so every cloud moves.
		while (_MoveSpeed == 0) {
			_MoveSpeed = UnityEngine.Random.Range(-0.002f, 0.002f);
		}

		this.gameObject.transform.localRotation = new Quaternion(0,0,1,UnityEngine.Random.Range(-1.0f, 1.0f));
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused) {
			return;
		}

		float X;
		
		X = this.gameObject.transform.localPosition.x;
		
		X = X + _MoveSpeed;
		
		this.gameObject.transform.localPosition = new Vector3(X, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
	}
}
