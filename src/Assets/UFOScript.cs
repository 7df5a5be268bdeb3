using UnityEngine;
using System.Collections.Generic;

public class UFOScript : MonoBehaviour 
{
	private SpriteRenderer _Renderer;
	public List<Sprite> UFONormal;
	public List<Sprite> UFOBeaming;
	private int _SpriteIndex;
	private int _Mode;
	public float SpinRate;
	public bool IsShadow;
	/// <summary>
	/// Starts below any Time.time so the first Update advances the frame at once.
	/// </summary>
	private float _NextSpin = -1f;
	private float _ShadowY;
	private float _OriginY;
	
	private AudioSource _AudioSource;
	
	// Use this for initialization
	void Start () 
	{
		// Shadows never fetch an AudioSource, so every audio write below must stay behind an
		// !IsShadow check.
		if (!IsShadow)
			_AudioSource = gameObject.GetComponent<AudioSource>();
			
		_Mode = 0;
		_SpriteIndex = 0;
		_Renderer = gameObject.GetComponent<SpriteRenderer>();
		_ShadowY = gameObject.transform.localPosition.y;
		_OriginY = _ShadowY;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Dont move if we're paused.
		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused)
		{
			return;
		}
		
		//Check if we were told to beam, this can't be done in the logic scriptas we handle
		//changing the state, not logical scripts.
		if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Running && Input.GetButton("Fire1"))
		{
			if (GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.None)
			{
				// Beaming sprites start only from None; _Mode stays 1 through retraction until
				// Retracted.
				_Mode = 1;
				GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.Extending;
			}
			else if (GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.Extended || GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.Beaming)
			{
				GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.Retracting;
			}
		}
		
		
		//Now check out what we need to do on the visual side of things.  If we are moving by any chance
		//we deal with some sounds.  We also rotate the UFO sprite to make it look like the UFO is turning.
		//too bad the direction has to be cut off so directly.
		if (GlobalLogicScript.MovementDirection > 0)
		{
			if (!IsShadow)
			{
				_AudioSource.volume = 0.8f;
				_AudioSource.pitch = 3.0f;
			}
			
			gameObject.transform.rotation = new Quaternion(0f, 0f, 1f, -10f);
		}
		else if (GlobalLogicScript.MovementDirection < 0)
		{
			if (!IsShadow)
			{
				_AudioSource.volume = 0.8f;
				_AudioSource.pitch = 3.0f;
			}
			
			// Opposite tilt to the rightward case, since (0,0,1,-10) equals (0,0,-1,10).
			gameObject.transform.rotation = new Quaternion(0f, 0f, 1f, 10f );
		}
		else
		{
			if (!IsShadow)
			{
				_AudioSource.volume = 0.5f;
				// A negative pitch plays the clip backwards while idle.
				_AudioSource.pitch = -3f;
			}
			gameObject.transform.rotation = new Quaternion( 0f, 0f, 0f, 1f );
		}
		
		
		//The sprite animation differs depending on what state we're in.  We either spin around normally
		//or we're beaming someone in or out.
		if (_Mode == 0)
		{
			//Hehe - the use of indexes here is extremely lame.  Also, it's mirrored in code
			//as well as in the lists - this is clearly an area that needs improvement.
			if (_SpriteIndex > UFONormal.Count - 1)
				_SpriteIndex = 0;
			
			 // An empty UFONormal list still throws here despite the wrap.
			 _Renderer.sprite = UFONormal[_SpriteIndex];
			 
			 //Time to move to a new sprite
			 if (Time.time >= _NextSpin)
			 {
			 	//If this is the shadow, it should get a Y value to adjust by.  This gives it some movement to look
			 	//less static.
			 	if (IsShadow)
			 	{
			 		// The offset is relative to the current y, but the else branch restores
			 		// _OriginY on the next frame, so the jitter shows for one frame per spin.
			 		_ShadowY = gameObject.transform.localPosition.y + Random.Range(-0.02f, 0.02f);
			 		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, _ShadowY, gameObject.transform.localPosition.z);
			 	}
 				
 				//Set when we spin next and increment our sprite index.
			 	_NextSpin = Time.time + SpinRate;
			 	_SpriteIndex++;
			 }
			 else
			 {
			 	//Reset this - some movement above could have altered the shadow.
			 	gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, _OriginY, gameObject.transform.localPosition.z);
			 }
		}
		else if (_Mode == 1)
		{
			//The idea here is to play through our frames of animation for beaming everything up
			//before we reset and drop back into normal mode.  This just makes it safe to work
			//in units of 4 sprites in this lame fashion.
			if (_SpriteIndex > UFOBeaming.Count - 1)
				_SpriteIndex = 0;
				
			_Renderer.sprite = UFOBeaming[_SpriteIndex];
			
			//Trigger animation
			 if (Time.time >= _NextSpin)
			 {
			 	_NextSpin = Time.time + SpinRate;
			 	_SpriteIndex++;
			 }
			 
			 //This checks to see if we're done beaming something up to reset the mode
			 //of the UFO to normal.
			 if (GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.Retracted)
			 {
     			// _SpriteIndex is kept, so normal mode resumes from it, wrapping if out of range.
     			GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.None;
			 	_Mode = 0;
			 }
		}
	}
}
