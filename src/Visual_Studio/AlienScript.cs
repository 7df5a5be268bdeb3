/*
 * Runs one alien as a per-frame state machine that is updated from the same shared
 * GlobalLogicScript state as the agents. Update steps a timed sprite animation, picks the frame
 * range when the mode changes, then applies the current mode: standing, walking, waving near the
 * centre, rising in the beam, falling, taking a hit, or fading out when dead. OnTriggerEnter2D
 * switches the mode when the abduction beam or a bullet touches the alien, and Update carries out
 * the consequences. Rising ends by handing the object to GlobalLogicScript.RescueAlien and fading
 * ends with LoseAlien, both after the alien destroys its own radar dot. Position follows the same
 * global shift, wraparound and radar mapping as the agents.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlienScript : MonoBehaviour
{
    // State vars
    GlobalLogicScript.AlienModes _AlienMode;
    GlobalLogicScript.AlienModes _LastAlienMode;
    int _FacingDirection;
    public float ActionRate = 0.5f;
    float _NextAction = -1.0f;
    /// <summary>
    /// Opacity while dead, lowered 0.01 per frame.
    /// </summary>
    float _DeadAlpha = 1.0f;

    // Sprites
    public List<Sprite> AlienSprites;
    int _SpriteIndex;
    int _MinSpriteIndex;
    int _MaxSpriteIndex;
    SpriteRenderer _Renderer;

    // Damage vars
    int _DamageFromFall;
    /// <summary>
    /// Reduced by gun damage and by fall damage. A shot kills below 1, while a landing kills only
    /// below 0.
    /// </summary>
    public int HitPoints;

    // Radar image for this alien
    public GameObject RadarImage;
    GameObject _RadarObject;
    SpriteRenderer _RadarRenderer;

    // Audio
    public AudioClip DeadClip;
    public AudioClip HitGroundClip;
    public AudioClip ShotClip;
    public AudioClip FallingClip;
    public AudioClip WaveClip;
    public AudioClip WalkClip;
    public AudioClip BeamingClip;
    AudioSource _AudioSource;

    // Mode flag for beaming that is not the same as state..
    bool _BeamingStarted;

    /// <summary>
    /// Mode and last mode both start as Standing, so no change is detected and the initial range is
    /// set here directly.
    /// </summary>
    void Start()
    {
        _AudioSource = gameObject.GetComponent<AudioSource>();
        _SpriteIndex = 0;
        _AlienMode = GlobalLogicScript.AlienModes.Standing;
        _LastAlienMode = GlobalLogicScript.AlienModes.Standing;
        SetMinAndMaxSpriteIndex();
        _Renderer = gameObject.GetComponent<SpriteRenderer>();

        // Location the proper radar mark..
        float radarX = gameObject.transform.localPosition.x / 2.05714f;
        _RadarObject = Instantiate(RadarImage, new Vector3(radarX, 4.2f, -9.0f), default(Quaternion)) as GameObject;
        _RadarRenderer = _RadarObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Maps mode and facing to an inclusive frame range and restarts at its first frame;
    /// AlienSprites needs at least 19 entries, since Waving uses 15..18.
    /// </summary>
    private void SetMinAndMaxSpriteIndex()
    {
        // Manage sprite selection
        switch(_AlienMode)
        {
            case GlobalLogicScript.AlienModes.Beaming:
                _MinSpriteIndex = 0;
                _MaxSpriteIndex = 0;
                break;

            case GlobalLogicScript.AlienModes.BeingShot:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 1;
                    _MaxSpriteIndex = 1;
                }
                else
                {
                    _MinSpriteIndex = 2;
                    _MaxSpriteIndex = 2;
                }
                break;

            case GlobalLogicScript.AlienModes.Dead:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 3;
                    _MaxSpriteIndex = 3;
                }
                else
                {
                    _MinSpriteIndex = 4;
                    _MaxSpriteIndex = 4;
                }
                break;

            case GlobalLogicScript.AlienModes.Falling:
                _MinSpriteIndex = 5;
                _MaxSpriteIndex = 6;
                break;

            case GlobalLogicScript.AlienModes.Standing:
                _MinSpriteIndex = 7;
                _MaxSpriteIndex = 8;
                break;

            case GlobalLogicScript.AlienModes.Walking:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 9;
                    _MaxSpriteIndex = 11;
                }
                else
                {
                    _MinSpriteIndex = 12;
                    _MaxSpriteIndex = 14;
                }
                break;

            case GlobalLogicScript.AlienModes.Waving:
                _MinSpriteIndex = 15;
                _MaxSpriteIndex = 18;
                break;
        }
        _SpriteIndex = _MinSpriteIndex;
    }

    /// <summary>
    /// Volume is 5 / (5 + |x|), so x = 5 plays at half volume. Aliens left of x = 3 play centered,
    /// and otherwise the pan follows the sign of x.
    /// </summary>
    private void PlayAudioClip(AudioClip clip)
    {
        // Helper method for playing oneshot audio
        float distance = Mathf.Abs(transform.localPosition.x);
        float dist = 5.0f;
        float vol = dist / (dist + distance);
        if (transform.localPosition.x < 3.0f)
        {
            _AudioSource.panStereo = 0.0f;
        }
        else
        {
            _AudioSource.panStereo = (transform.localPosition.x < 0.0f) ? -1.0f : 1.0f;
        }
        _AudioSource.volume = vol;
        _AudioSource.PlayOneShot(clip);
    }

    void Update()
    {
        // Pause game loop
        if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused)
        {
            return;
        }

        // Cycles sprites for animation
        if (Time.time >= _NextAction)
        {
            _NextAction = Time.time + ActionRate;
            _SpriteIndex++;
            if (_SpriteIndex > _MaxSpriteIndex)
            {
                _SpriteIndex = _MinSpriteIndex;
            }
        }

        // on mode change set new sprite nums
        if (_LastAlienMode != _AlienMode)
        {
            _LastAlienMode = _AlienMode;
            SetMinAndMaxSpriteIndex();
        }

        // Frame indices refer to the range chosen above, which covers a mode change made on the
        // previous frame.
        _Renderer.sprite = AlienSprites[_SpriteIndex];

        // Apply actions foreach state..
        float posX = gameObject.transform.localPosition.x;
        float posY = gameObject.transform.localPosition.y;

        // State change
        switch (_AlienMode)
        {
            case GlobalLogicScript.AlienModes.Beaming:
                // _BeamingStarted is set by the trigger and stays true until the global beam
                // reaches Beaming. While true the alien holds still, and after that it rises for
                // as long as the beam stays on.
                if (_BeamingStarted == false)
                {
                    if (GlobalLogicScript.BeamMode != GlobalLogicScript.BeamModes.Beaming)
                    {
                        // If the beam is no longer on, the alien drops and keeps the damage it
                        // gathered while rising.
                        _AlienMode = GlobalLogicScript.AlienModes.Falling;
                        PlayAudioClip(FallingClip);
                    }
                    else
                    {
                        // The alien rises 0.05 per frame and gains one point of fall damage each
                        // frame. From ground level it needs about 77 frames to pass y = 0, where
                        // it is rescued.
                        posY += 0.05f;
                        if (posY > 0.0f)
                        {
                            Destroy(_RadarObject);
                            GlobalLogicScript.RescueAlien(BeamingClip, gameObject);
                        }
                        _DamageFromFall++;
                    }
                }
                else
                {
                    _BeamingStarted = (GlobalLogicScript.BeamMode != GlobalLogicScript.BeamModes.Beaming);
                }
                break;

            case GlobalLogicScript.AlienModes.BeingShot:
                // A hit lasts a single frame: the damage is applied, the clip plays and the mode
                // moves on right away.
                HitPoints -= GlobalLogicScript.AgentsGunDamage;
                PlayAudioClip(ShotClip);
                _AlienMode = GlobalLogicScript.AlienModes.Standing;
                if (HitPoints < 1)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Dead;
                    PlayAudioClip(DeadClip);
                }
                break;

            case GlobalLogicScript.AlienModes.Dead:
                _DeadAlpha -= 0.01f;
                if (_DeadAlpha < 0.0f)
                {
                    Destroy(_RadarObject);
                    GlobalLogicScript.LoseAlien(gameObject);
                }
                else
                {
                    _Renderer.color = new Color(1f, 1f, 1f, _DeadAlpha);
                }
                break;

            case GlobalLogicScript.AlienModes.Falling:
                // Falls 0.2 per frame. On landing the accumulated damage is applied, for example
                // 10 hit points after 40 rising frames leaves -30, which is Dead.
                posY -= 0.2f;
                if (posY < -3.8f)
                {
                    PlayAudioClip(HitGroundClip);
                    posY = -3.8f;
                    HitPoints -= _DamageFromFall;
                    _DamageFromFall = 0;
                    if (HitPoints < 0)
                    {
                        PlayAudioClip(DeadClip);
                        _AlienMode = GlobalLogicScript.AlienModes.Dead;
                    }
                    else
                    {
                        _AlienMode = GlobalLogicScript.AlienModes.Standing;
                    }
                }
                break;

            case GlobalLogicScript.AlienModes.Standing:
                // Clears the beam flag, so a later beam contact starts a fresh wait.
                _BeamingStarted = false;
                // Being near the centre starts waving, but the exact-match roll below can override
                // this with Walking on the same frame.
                if (posX > -5.0f && posX < 5.0f)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Waving;
                }
                _FacingDirection = Random.Range(0, 2);
                if (_FacingDirection == 0)
                {
                    _FacingDirection = -1;
                }
                if (Random.Range(0, 100) == GlobalLogicScript.AgentAggressionIndex)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Walking;
                }
                break;

            case GlobalLogicScript.AlienModes.Walking:
                posX = posX + (0.03f * _FacingDirection);
                // Waving begins only in the centre span while no beam is active; otherwise there
                // is a rare roll to stop.
                if (posX > -5.0f && posX < 5.0f && GlobalLogicScript.BeamMode != GlobalLogicScript.BeamModes.Beaming)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Waving;
                }
                else if (Random.Range(0, 100) == GlobalLogicScript.AgentAggressionIndex)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Standing;
                }      
                break;

            case GlobalLogicScript.AlienModes.Waving:
                // Maybe wave or go about business
                if (_AudioSource.isPlaying == false && Random.Range(0, 100) == GlobalLogicScript.AgentAggressionIndex)
                {
                    // The wave clip plays only when nothing is already playing, with about a
                    // 1-in-100 chance per frame.
                    PlayAudioClip(WaveClip);
                }
                if (posX < -5.0f || posX > 5.0f)
                {
                    _AlienMode = GlobalLogicScript.AlienModes.Standing;
                }
                else if (GlobalLogicScript.BeamMode == GlobalLogicScript.BeamModes.Beaming && _AlienMode == GlobalLogicScript.AlienModes.Waving)
                {
                    // While the beam is on, the alien walks toward x = 0; at exactly 0 it keeps
                    // waving.
                    if (posX < 0.0f)
                    {
                        _FacingDirection = 1;
                        _AlienMode = GlobalLogicScript.AlienModes.Walking;
                    }
                    else if (posX > 0.0f)
                    {
                        _FacingDirection = -1;
                        _AlienMode = GlobalLogicScript.AlienModes.Walking;
                    }
                }
                break;
        }

        // Move ourselfs on the stage based on UFO movement etc
        float calcX = posX + ((0.5f * GlobalLogicScript.MovementSpeed) * GlobalLogicScript.MovementDirection * -1.0f);
        // Same global shift and wraparound as the agents, so everything on the ground scrolls
        // together.
        if (calcX < GlobalLogicScript.MinWorldX)
        {
            calcX = GlobalLogicScript.MaxWorldX;
        }

        if (calcX > GlobalLogicScript.MaxWorldX)
        {
            calcX = GlobalLogicScript.MinWorldX;
        }
        gameObject.transform.localPosition = new Vector3(calcX, posY, gameObject.transform.localPosition.z);

        // Place the radar dot as we move about the map
        float radarX = posX / 10.05714f;
        // The dot hides once |posX| is above about 43.2, and y = -3.8 maps to a dot height of
        // about 4.19.
        if (Mathf.Abs(radarX) > 4.3)
        {
            _RadarRenderer.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            _RadarRenderer.color = new Color(1f, 1f, 1f, 1f);
        }

        float radarY = 4.4f + (posY / 18.0f);
        _RadarObject.transform.localPosition = new Vector3(radarX, radarY, _RadarObject.transform.localPosition.z);
    }

    /// <summary>
    /// Dead aliens ignore contacts. The beam must match the name "AbductionBeam" exactly, while a
    /// bullet only needs the "Bullet" prefix and is destroyed, so each bullet hits once.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Check for collisions with beams or bullets
        if (_AlienMode != GlobalLogicScript.AlienModes.Dead)
        {
            if (collider.gameObject.name == "AbductionBeam")
            {
                _BeamingStarted = true;
                _AlienMode = GlobalLogicScript.AlienModes.Beaming;
            }
            else if (collider.gameObject.name.StartsWith("Bullet"))
            {
                _AlienMode = GlobalLogicScript.AlienModes.BeingShot;
                Destroy(collider.gameObject);
            }    
        }
    }
}
