/*
 * Animates the abduction beam from the shared GlobalLogicScript.BeamMode: it scales the beam
 * vertically while moving it down or up, and drives a looping sound through the extend, beam and
 * retract stages. Some stages also advance the shared mode themselves, from Extending to Extended
 * to Beaming and from Retracting to Retracted. Independently of the mode, the sprite cycles on a
 * timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeamScript : MonoBehaviour
{
    /// <summary>
    /// Vertical scale, which moves between 0 and 1 in steps of 0.02 per frame.
    /// </summary>
    float _BeamSize;
    public List<Sprite> Sprites;
    int _SpriteIndex;
    public float SpinRate = 0.5f;
    float _NextSpin = -1.0f;
    AudioSource _AudioSource;
    SpriteRenderer _Renderer;

    void Start()
    {
        _AudioSource = gameObject.GetComponent<AudioSource>();
        _Renderer = gameObject.GetComponent<SpriteRenderer>();
        // Resets the shared beam state on spawn, which the aliens and other code also read.
        GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.None;
        _SpriteIndex = 0;
    }

    void Update()
    {
        // Shut it down when paused..
        if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused)
        {
            return;
        }

        // Vertical scaling and audio states for all the beam stages
        switch (GlobalLogicScript.BeamMode)
        {
            case GlobalLogicScript.BeamModes.Beaming:
                _AudioSource.pitch = 1.0f;
                break;

            case GlobalLogicScript.BeamModes.Extended:
                // Extended lasts one frame before the beam counts as Beaming.
                GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.Beaming;
                break;

            case GlobalLogicScript.BeamModes.Extending:
                // The loop starts once and then keeps playing until None or Retracted stops it.
                if (_AudioSource.isPlaying == false)
                {
                    _AudioSource.loop = true;
                    _AudioSource.Play();
                    _AudioSource.volume = 0.2f;
                    _AudioSource.pitch = -2.0f;
                }
                // Growing from 0 takes about 51 frames to pass 1, after which the size is clamped
                // and the state advances.
                if (_BeamSize > 1.0f)
                {
                    _BeamSize = 1.0f;
                    GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.Extended;
                }
                gameObject.transform.localScale = new Vector3(1f, _BeamSize, 1f);
                float y = gameObject.transform.localPosition.y - GlobalLogicScript.AbductionBeamSpeed;
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, y, gameObject.transform.localPosition.z);
                _BeamSize += 0.02f;
                break;

            case GlobalLogicScript.BeamModes.Retracting:
                _AudioSource.pitch = 2.0f;
                // Mirrors Extending: the beam shrinks and rises until the size drops below 0, then
                // clamps and reports Retracted.
                if (_BeamSize < 0.0f)
                {
                    _BeamSize = 0.0f;
                    GlobalLogicScript.BeamMode = GlobalLogicScript.BeamModes.Retracted;
                }
                gameObject.transform.localScale = new Vector3(1f, _BeamSize, 1f);
                float y2 = gameObject.transform.localPosition.y + GlobalLogicScript.AbductionBeamSpeed;
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, y2, gameObject.transform.localPosition.z);
                _BeamSize -= 0.02f;
                break;

            case GlobalLogicScript.BeamModes.None:
            case GlobalLogicScript.BeamModes.Retracted:
                if (_AudioSource.isPlaying)
                {
                    _AudioSource.volume = 0.0f;
                    _AudioSource.loop = false;
                    _AudioSource.Stop();
                }
                break;
        }

        // Cycle the tractor beam colors..
        if (Time.time >= _NextSpin)
        {
            _NextSpin = Time.time + SpinRate;
            _SpriteIndex++;
            // Wraps after the last sprite, so any list length works as long as it is not empty.
            if (_SpriteIndex > Sprites.Count - 1)
            {
                _SpriteIndex = 0;
            }
        }

        // Swap images
        _Renderer.sprite = Sprites[_SpriteIndex];
    }
}
