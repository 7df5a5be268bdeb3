/*
 * Flies a title-screen UFO leftward and cycles its sprite frames. When it passes x = -12 it
 * respawns with a new random size and position.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleUFOScript : MonoBehaviour {
	public List<Sprite> Sprites;

	private int _SpriteIndex = 0;

	public float SpinRate;

	private float _Speed = 0;

	private SpriteRenderer _Renderer;

	private float _NextSpin = -1;

	// Use this for initialization
	void Start () {
		_SpriteIndex = 0;

		// Remake replaces the spawn position with x 12 to 22.
		Remake();

		_Renderer = this.gameObject.GetComponent<SpriteRenderer>();

	}

	/// <summary>
	/// One random Delta sets speed, scale and depth together. Delta 3 gives 0.1 units per frame,
	/// scale 3 and z -5, so larger UFOs move faster and sit at lower z.
	/// </summary>
	void Remake() {
		float Delta = UnityEngine.Random.Range(0.25f, 4.0f);

		_Speed = Delta / 30.0f;

		this.gameObject.transform.localScale = new Vector3(Delta, Delta, 1);

		this.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(12.0f, 22.0f), UnityEngine.Random.Range(-6.0f, 6.0f), -2.0f + (Delta * -1.0f));

	}
	
	// Update is called once per frame
	void Update () {


		float X;
		float Y;
		float Z;
		
		X = this.gameObject.transform.localPosition.x;
		Y = this.gameObject.transform.localPosition.y;
		Z = this.gameObject.transform.localPosition.z;
		
		X = X - _Speed;
		
		this.gameObject.transform.localPosition = new Vector3(X, Y, Z);

		if (X < -12) {
			Remake();
		}

		// The index is wrapped before use, because it is advanced after the sprite is drawn.
		if (_SpriteIndex > (Sprites.Count - 1)) {
			_SpriteIndex = 0;
		}

		_Renderer.sprite = Sprites[_SpriteIndex];

		// The sprite frame advances once every SpinRate seconds, not every frame.
		if (Time.time >= _NextSpin) {
			_NextSpin = Time.time + SpinRate;

			_SpriteIndex++;
		}
	}
}
