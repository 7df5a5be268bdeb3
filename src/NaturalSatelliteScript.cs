/*
 * Moves a sun or moon sprite each frame that is not paused. In Circular mode it orbits the world
 * origin about the z axis. Otherwise it bobs up and down, reversing once its height passes ±8, and
 * scrolls against the shared movement direction, wrapping between the world X bounds.
 */
using UnityEngine;

public class NaturalSatelliteScript : MonoBehaviour {
	private Transform _Transform;

	public GlobalLogicScript.SatelliteModes SatelliteMode;

	public float Speed;
	public bool IsMoon = false;
	public float StartingDelta = 0.0f;

	private float _Delta;

	// Use this for initialization
	void Start () {
		_Transform = this.gameObject.transform;

		_Delta = StartingDelta;
	}

	// Update is called once per frame
	void Update () {
		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused) {
			return;
		}

		if (SatelliteMode == GlobalLogicScript.SatelliteModes.Circular) {
			_Transform.RotateAround(new Vector3(0, 0, 0), Vector3.forward, 0.5f * Time.deltaTime);
		}
		else {
		
			float Y;

			Y = _Transform.localPosition.y;

			Y = Y + (Speed * _Delta);

			if (IsMoon) {
				// Maps height to sky alpha: Y = 8 gives 0, Y = 0 gives 0.5, Y = -8 gives 1.
				float Alpha = 8.0f + ( Y * -1.0f);

				GlobalLogicScript.SkyAlpha = Alpha / 16.0f;
			}
			
			// Only the step sign flips here; Y is already past 8 this frame and returns on later
			// frames.
			if (Mathf.Abs(Y) > 8.0f) {
				_Delta = _Delta * -1.0f;
			}

			float X;

			// Scrolls opposite to MovementDirection, scaled by MovementSpeed.
			X = this.gameObject.transform.localPosition.x + (0.05f * GlobalLogicScript.MovementSpeed * GlobalLogicScript.MovementDirection * -1.0f);

			if (X < GlobalLogicScript.MinWorldX) {

				float Delta = Mathf.Abs(X) - GlobalLogicScript.MaxWorldX;

				X = GlobalLogicScript.MaxWorldX - Delta;
			}
			if (X > GlobalLogicScript.MaxWorldX) {
				
				float Delta = Mathf.Abs(X) - GlobalLogicScript.MaxWorldX;

				X = GlobalLogicScript.MinWorldX + Delta;
			}

			_Transform.localPosition = new Vector3(X, Y, _Transform.localPosition.z);
		}
	}
}
