/*
 * Slides the title 0.2 units right and down each frame toward (-3.15, 1.83). Once both axes have
 * reached their stop, the next frame spawns the title UFOs, and it does so only once.
 */
using UnityEngine;

public class TitleTitleScript : MonoBehaviour {

	private bool _StartUFOs = false;
	private bool _UFOsStarted = false;

	private bool _XIsDone = false;
	private bool _YIsDone = false;

	public GameObject UFO;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!_StartUFOs) {
			float X;
			float Y;
			float Z;
			
			X = this.gameObject.transform.localPosition.x + 0.2f;
			Y = this.gameObject.transform.localPosition.y - 0.2f;
			Z = this.gameObject.transform.localPosition.z;
			
			// Each axis is clamped and flagged on its own, so one axis can stop while the other
			// still moves.
			if (X > -3.15f) {
				X = -3.15f;
				_XIsDone = true;
			}
			if (Y < 1.83f) {
				Y = 1.83f;
				_YIsDone = true;
			}
			
			this.gameObject.transform.localPosition = new Vector3(X, Y, Z);
			
			if (_XIsDone && _YIsDone) {
				_StartUFOs = true;
			}

		} else if (!_UFOsStarted) {
			StartUFOs();
		}

	}
	/// <summary>
	/// The flag is set first so Update never calls this again; ten UFOs spawn off-screen at x 20 to
	/// 22.
	/// </summary>
	void StartUFOs() {
		_UFOsStarted = true;

		for (int i = 0; i < 10; i++) {
			Instantiate(UFO, new Vector3(UnityEngine.Random.Range(20.0f, 22.0f)
			                             , UnityEngine.Random.Range(-6.0f, 6.0f)
			                             , -3.0f), new Quaternion());
		}
	}
}
