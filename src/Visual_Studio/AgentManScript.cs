/*
 * Drives one ground agent as a per-frame state machine. Each Update first steps a timed sprite
 * animation and reselects the frame range when the mode has changed. It then runs the current
 * mode's behavior: dropping to the ground on exit, standing and looking around, walking, or firing
 * bullets at aliens found by raycast. The resulting position is shifted opposite the shared
 * GlobalLogicScript movement, wrapped between the world X limits, and mirrored onto a radar dot
 * created in Start. Pause state, fire rate, aggression and world limits are GlobalLogicScript
 * statics, while mode, facing and timers belong to each instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgentManScript : MonoBehaviour
{
    // State vars
    GlobalLogicScript.AgentModes _Mode;
    GlobalLogicScript.AgentModes _LastMode;
    /// <summary>
    /// 1 faces right and -1 faces left, and the value multiplies every horizontal step, so a facing
    /// of 0 moves nothing sideways; any value other than 1 selects the second sprite set.
    /// </summary>
    int _FacingDirection;
    /// <summary>
    /// Seconds between animation frames; _NextAction starts at -1 so the very first Update advances
    /// a frame.
    /// </summary>
    public float ActionRate = 0.5f;
    float _NextAction = -1.0f;
    /// <summary>
    /// Start sets this one AgentFireRate ahead, so a newly spawned agent cannot fire straight away.
    /// </summary>
    float _NextShoot = -1.0f;

    // Sprites
    public List<Sprite> Sprites;
    /// <summary>
    /// Used instead of Sprites when IsSuperAgent is set; SetMinAndMaxSpriteIndex indexes up to 11,
    /// so both lists need at least 12 sprites.
    /// </summary>
    public List<Sprite> SuperSprites;
    int _SpriteIndex;
    int _MinSpriteIndex;
    int _MaxSpriteIndex;
    SpriteRenderer _Renderer;

    // Radar image for this agent
    public GameObject RadarImage;
    GameObject _RadarObject;
    SpriteRenderer _RadarRenderer;

    /// <summary>
    /// Set when a shooting animation completes and cleared on the next Standing frame.
    /// </summary>
    bool _HasShot;
    public GameObject Bullet;
    public AudioClip GunShotClip;
    AudioSource _AudioSource;
    public bool IsSuperAgent;

    void Start()
    {
        _AudioSource = gameObject.GetComponent<AudioSource>();
        _HasShot = false;
        _NextShoot = Time.time + GlobalLogicScript.AgentFireRate;
        _SpriteIndex = 0;
        // Exiting differs from the Inactive last mode, so the first Update sees a change and picks
        // the range again using whatever facing Activate has set by then.
        _Mode = GlobalLogicScript.AgentModes.Exiting;
        _LastMode = GlobalLogicScript.AgentModes.Inactive;
        SetMinAndMaxSpriteIndex();
        _Renderer = gameObject.GetComponent<SpriteRenderer>();

        // Location the proper radar mark..
        float radarX = gameObject.transform.localPosition.x / 2.05714f;
        _RadarObject = Instantiate(RadarImage, new Vector3(radarX, 4.2f, -9.0f), default(Quaternion)) as GameObject;
        _RadarRenderer = _RadarObject.GetComponent<SpriteRenderer>();
    }

    public void Activate(int face)
    {
        // Only stores the facing; the sprite range reads it at the next mode change and the
        // movement reads it every frame.
        _FacingDirection = face;
    }

    /// <summary>
    /// Maps mode and facing to an inclusive frame range and restarts at its first frame, for
    /// example Walking facing -1 gives 9..11 and cycles 9, 10, 11, 9. ShootingUFO keeps the
    /// previous range.
    /// </summary>
    private void SetMinAndMaxSpriteIndex()
    {
        // Sprite selector based on mode and facing, most are one way..
        switch (_Mode)
        {
            case GlobalLogicScript.AgentModes.ShootingUFO:
                break;

            case GlobalLogicScript.AgentModes.Shooting:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 0;
                    _MaxSpriteIndex = 1;
                }
                else
                {
                    _MinSpriteIndex = 2;
                    _MaxSpriteIndex = 3;
                }
                break;

            case GlobalLogicScript.AgentModes.Standing:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 4;
                    _MaxSpriteIndex = 4;
                }
                else
                {
                    _MinSpriteIndex = 5;
                    _MaxSpriteIndex = 5;
                }
                break;

            case GlobalLogicScript.AgentModes.Exiting:
            case GlobalLogicScript.AgentModes.Walking:
                if (_FacingDirection == 1)
                {
                    _MinSpriteIndex = 6;
                    _MaxSpriteIndex = 8;
                }
                else
                {
                    _MinSpriteIndex = 9;
                    _MaxSpriteIndex = 11;
                }
                break;
        }
        _SpriteIndex = _MinSpriteIndex;
    }

    /// <summary>
    /// Tests only this agent's own local X against the open span (-5, 5).
    /// </summary>
    private bool CanSeeUFO()
    {
        // Cheap check to see if the UFO is within range, used in a number of methods
        return (gameObject.transform.localPosition.x > -5.0f && gameObject.transform.localPosition.x < 5.0f);
    }

    /// <summary>
    /// Casts right and then left from half a unit beside the agent, matching only colliders whose
    /// object name starts with "Alien" and whose hit lies closer than maxDist on X. It also turns
    /// the agent toward the match, and the right side wins when both sides qualify because it is
    /// checked first.
    /// </summary>
    private bool CanSeeAlien(float maxDist)
    {
        // Cast to the right of me, identify an alien within the given distance, crude
        Vector2 rayPosition = new Vector2(gameObject.transform.localPosition.x + 0.5f, gameObject.transform.localPosition.y);
        RaycastHit2D hit = Physics2D.Raycast(rayPosition, Vector2.right);
        if (hit.collider != null && hit.collider.gameObject.name.StartsWith("Alien"))
        {
            float distance = Mathf.Abs(hit.point.x - transform.position.x);
            if (distance < maxDist)
            {
                if (_FacingDirection < 0)
                {
                    _FacingDirection = 1;
                }
                return true;
            }
        }

        // Left of me, same thing again
        rayPosition = new Vector2(gameObject.transform.localPosition.x - 0.5f, gameObject.transform.localPosition.y);
        RaycastHit2D hit2 = Physics2D.Raycast(rayPosition, Vector2.left);
        if (hit2.collider != null)
        {
            float distance = Mathf.Abs(hit2.point.x - transform.position.x);
            if (hit2.collider.gameObject.name.StartsWith("Alien") && distance < maxDist)
            {
                if (_FacingDirection > 0)
                {
                    _FacingDirection = -1;
                }
                return true;
            }
        }

        return false;
    }

    void Update()
    {
        // Freeze action on pause mode
        if (GlobalLogicScript.GameState == GlobalLogicScript.GameStates.Paused)
        {
            return;
        }

        // Cycle animation.. may shoot
        if (Time.time >= _NextAction)
        {
            // The next step is scheduled from now, so a slow frame delays the cycle instead of
            // making it catch up.
            _NextAction = Time.time + ActionRate;
            _SpriteIndex++;
            if (_SpriteIndex > _MaxSpriteIndex)
            {
                _SpriteIndex = _MinSpriteIndex;
                // One full pass through the two shooting frames counts as a finished shot, and the
                // agent then returns to Standing.
                if (_Mode == GlobalLogicScript.AgentModes.Shooting)
                {
                    _HasShot = true;
                    _Mode = GlobalLogicScript.AgentModes.Standing;
                }
            }
        }

        // On action change set new sprite ids
        if (_LastMode != _Mode)
        {
            _LastMode = _Mode;
            // This also resets _SpriteIndex to the range minimum, so every new mode starts at its
            // first frame.
            SetMinAndMaxSpriteIndex();
        }

        if (IsSuperAgent)
        {
            _Renderer.sprite = SuperSprites[_SpriteIndex];
        }
        else
        {
            _Renderer.sprite = Sprites[_SpriteIndex];
        }

        // Behaviors edit these copies, and the transform is written once after the global shift
        // below.
        float posX = gameObject.transform.localPosition.x;
        float posY = gameObject.transform.localPosition.y;

        // Based on modes do actions..
        switch (_Mode)
        {
            case GlobalLogicScript.AgentModes.Exiting:
                // Each frame steps 0.03 sideways and 0.01 down until y reaches -3.8, then clamps
                // to the ground and stands.
                if (posY > -3.8f)
                {
                    posX = posX + (0.03f * _FacingDirection);
                    posY = posY - 0.01f;
                }
                else
                {
                    posY = -3.8f;
                    _Mode = GlobalLogicScript.AgentModes.Standing;
                }
                break;

            case GlobalLogicScript.AgentModes.Shooting:
                // Both the animation and this cooldown gate firing, so a shot needs AgentFireRate
                // seconds since the last one.
                if (Time.time > _NextShoot)
                {
                    _NextShoot = Time.time + GlobalLogicScript.AgentFireRate;

                    float distance = Mathf.Abs(transform.localPosition.x);
                    float dist = 5.0f;
                    // Volume falls off with distance from x = 0; for example x = 5 gives 5 / 10 =
                    // 0.5 and x = 0 gives 1.0.
                    float vol = dist / (dist + distance);
                    // Agents left of x = 3 play centered; otherwise the pan follows the sign of x.
                    if (transform.localPosition.x < 3.0f)
                    {
                        _AudioSource.panStereo = 0.0f;
                    }
                    else
                    {
                        _AudioSource.panStereo = (transform.localPosition.x < 0.0f) ? -1.0f : 1.0f;
                    }
                    _AudioSource.volume = vol;
                    _AudioSource.PlayOneShot(GunShotClip);

                    // Spawn new bullet on every shot..
                    float offsetX = gameObject.transform.localPosition.x;
                    if (_FacingDirection < 0)
                    {
                        offsetX -=0.2f;
                    }
                    else
                    {
                        offsetX += 0.2f;
                    }
                    // The bullet spawns 0.2 ahead at the agent's height and is pushed with a force
                    // of 500 in the facing direction; no reference to it is kept.
                    GameObject bullet = Instantiate(Bullet, new Vector3(offsetX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), default(Quaternion)) as GameObject;

                    // Fire gun
                    if (_FacingDirection < 0)
                    {
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 500.0f);
                    }
                    else
                    {
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500.0f);
                    }
                }
                break;

            case GlobalLogicScript.AgentModes.Standing:
                // Generate a random facing direction cycle on spot and random actions
                _FacingDirection = Random.Range(0, 2);
                if (_FacingDirection == 0)
                {
                    _FacingDirection = -1;
                }

                if (_HasShot)
                {
                    _HasShot = false;
                }

                // Within 2 units, a roll below AgentAggressionIndex with the cooldown elapsed
                // starts Shooting. Within 5 units the agent walks, and otherwise only a rare
                // exact-match roll makes it walk.
                if (CanSeeAlien(2.0f))
                {
                    if (Random.Range(0, 100) < GlobalLogicScript.AgentAggressionIndex)
                    {
                        if (Time.time > _NextShoot)
                        {
                            _Mode = GlobalLogicScript.AgentModes.Shooting;
                        }
                        else
                        {
                            _Mode = GlobalLogicScript.AgentModes.Standing;
                        }
                    }
                    else
                    {
                        _Mode = GlobalLogicScript.AgentModes.Standing;
                    }
                }
                else if (CanSeeAlien(5.0f))
                {
                    _Mode = GlobalLogicScript.AgentModes.Walking;
                }
                else if (Random.Range(0, 100) == GlobalLogicScript.AgentAggressionIndex)
                {
                    // An exact match gives about a 1-in-100 chance per frame, when the index lies
                    // in 0..99.
                    _Mode = GlobalLogicScript.AgentModes.Walking;
                }
                break;

            case GlobalLogicScript.AgentModes.Walking:
                posX = posX + (0.03f * _FacingDirection);

                // Entering the centre span stops the walk, but the alien checks below can still
                // override it on the same frame.
                if (CanSeeUFO())
                {
                    _Mode = GlobalLogicScript.AgentModes.Standing;
                }

                if (CanSeeAlien(2.0f))
                {
                    if (Random.Range(0, 100) < GlobalLogicScript.AgentAggressionIndex)
                    {
                        if (Time.time > _NextShoot)
                        {
                            _Mode = GlobalLogicScript.AgentModes.Shooting;
                        }
                        else
                        {
                            _Mode = GlobalLogicScript.AgentModes.Standing;
                        }
                    }
                    else
                    {
                        _Mode = GlobalLogicScript.AgentModes.Standing;
                    }
                }
                else if (Random.Range(0, 100) > GlobalLogicScript.AgentAggressionIndex)
                {
                    // A roll above the index stops walking, so a larger AgentAggressionIndex keeps
                    // agents walking longer; with index 90, rolls 91..99 stop it on about 9% of
                    // frames.
                    _Mode = GlobalLogicScript.AgentModes.Standing;
                }
                break;
        }

        // Move ourselfs on the stage based on UFO movement etc
        float calcX = posX + ((0.5f * GlobalLogicScript.MovementSpeed) * GlobalLogicScript.MovementDirection * -1.0f);
        // Shifts by half the global speed opposite MovementDirection, for example speed 0.1 and
        // direction 1 moves the agent 0.05 left. Passing either world limit wraps to the other.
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
        // Uses posX from before the shift; the dot goes fully transparent once |posX| is above
        // about 43.2.
        if (Mathf.Abs(radarX) > 4.3)
        {
            _RadarRenderer.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            _RadarRenderer.color = new Color(1f, 1f, 1f, 1f);
        }

        // A ground height of -3.8 puts the dot at about 4.19.
        float radarY = 4.4f + (posY / 18.0f);
        _RadarObject.transform.localPosition = new Vector3(radarX, radarY, _RadarObject.transform.localPosition.z);
    }
}
