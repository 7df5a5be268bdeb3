/*
 * Steps its object's local position and rotation toward end values on a timer instead of every
 * frame. Start turns each start/end pair into a +1 or -1 direction and places the object at the
 * start. Each Update tick then adds one step per axis, holds position at the end, and advances the
 * rotation value kept in _W by the chosen mode.
 */
using UnityEngine;

public class Frame01 : MonoBehaviour {
	public float AnimationSpeed;

	public float StartX = 0;
	public float EndX = 0;
	public float StartY = 0;
	public float EndY = 0;
	public float TransformDeltaX = 0;
	public float TransformDeltaY = 0;

	public float StartRotation = 0;
	public float EndRotation = 0;
	public float RotationDelta = 0;
	public GlobalLogicScript.RotationAnimations RotationAnimation;
	public int MaxRotations;

	/// <summary>
	/// Starts below any Time.time, so the first Update takes a step at once. After that there is at
	/// most one step per AnimationSpeed seconds, whatever the frame rate.
	/// </summary>
	private float _NextAnimation = -1.0f;

	private float _DeltaX = 0;
	private float _DeltaY = 0;
	private float _DeltaW = 0;
	private float _W = 0;

	private int _Rotations = 0;
	
	void Start () {
		if (StartX > EndX) {
			_DeltaX = -1.0f;
		} else {
			_DeltaX = 1.0f;
		}

		if (StartY > EndY) {
			_DeltaY = -1.0f;
		} else {
			_DeltaY = 1.0f;
		}

		if (StartRotation > EndRotation) {
			_DeltaW = -1.0f;
		} else {
			_DeltaW = 1.0f;
		}

		float X = StartX;
		float Y = StartY;
		float W = StartRotation;
		_W = W;

		this.gameObject.transform.localPosition = new Vector3(X, Y, this.gameObject.transform.localPosition.z);
		if (RotationAnimation != GlobalLogicScript.RotationAnimations.Never) {
			this.gameObject.transform.localRotation = new Quaternion(0, 0, 1, W);
		}
	}

	void Update () {
		if (Time.time > _NextAnimation) {
			_NextAnimation = Time.time + AnimationSpeed; 

			float X;
			float Y;
			float W;
		
			X = this.gameObject.transform.localPosition.x;
			Y = this.gameObject.transform.localPosition.y;
			W = _W;


			X = X + (TransformDeltaX * _DeltaX);
			Y = Y + (TransformDeltaY * _DeltaY);

			// A positive product means X has passed EndX in its direction. For example, StartX 0,
			// EndX 10 and step 3 give 3, 6, 9, then 12, which is held to 10.
			if ((X - EndX) * _DeltaX > 0) {
				X = EndX;
			}
			
			if ((Y - EndY) * _DeltaY > 0) {
				Y = EndY;
			}

			bool DoRotation = true;

			switch(RotationAnimation) {
			case GlobalLogicScript.RotationAnimations.Never:
				DoRotation = false;
				break;

			case GlobalLogicScript.RotationAnimations.Once:
				if ((W - EndRotation) * _DeltaW > 0) {
					W = EndRotation;
					if (_Rotations < 1) {
						_Rotations++;
					} else {
						DoRotation = false;
					}
				}
				break;

			case GlobalLogicScript.RotationAnimations.Repeat:
				if ((W - EndRotation) * _DeltaW > 0) {
					if (_Rotations < MaxRotations) {
						_Rotations++;
						W = StartRotation;
					} else {
						DoRotation = false;
					}
				}
				break;

			// Flips direction once |W| exceeds |EndRotation|, so with start 0, end 1 and step 0.1,
			// W swings between about 1.1 and -1.1.
			case GlobalLogicScript.RotationAnimations.Reverse:
				if (Mathf.Abs(W) > Mathf.Abs(EndRotation)) {
					_DeltaW = _DeltaW * -1.0f;
				}
				break;

			}

			if (DoRotation) {
				W = W + (RotationDelta * _DeltaW);
			}

			_W = W;
			this.gameObject.transform.localPosition = new Vector3(X, Y, this.gameObject.transform.localPosition.z);
			if (RotationAnimation != GlobalLogicScript.RotationAnimations.Never) {
				this.gameObject.transform.localRotation = new Quaternion(0,0,1,W);
			}
		}
	}
}
