/*
 * Picks one sprite per background object at Start and scrolls it along X each frame, tinting it by
 * the sky value. Linear and Snake modes share GlobalLogicScript.LastBackgroundIndex and
 * BackgroundDelta, so consecutive background objects take successive images.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundScript : MonoBehaviour
{
    public float MoveSpeed;

    public enum CreationModes
    {
        Random,
        Linear,
        Snake
    }

    public List<Sprite> Images;
    SpriteRenderer _Renderer;
    public CreationModes CreationMode;

    void Start()
    {
        // Select one of the sprites for display..
        _Renderer = gameObject.GetComponent<SpriteRenderer>();
        switch (CreationMode)
        {
            case CreationModes.Linear:
                // If the shared index is past this list's end, the sprite is left as set on the
                // prefab.
                if (GlobalLogicScript.LastBackgroundIndex < Images.Count)
                {
                    _Renderer.sprite = Images[GlobalLogicScript.LastBackgroundIndex];
                }
                GlobalLogicScript.LastBackgroundIndex++;
                if (GlobalLogicScript.LastBackgroundIndex > Images.Count - 1)
                {
                    GlobalLogicScript.LastBackgroundIndex = 0;
                }
                break;

            // The index bounces between the ends, repeating each end image: with three images and
            // delta 1, objects show 0,1,2,2,1,0,0,1 because overshooting clamps and flips the
            // delta.
            case CreationModes.Snake:
                if (GlobalLogicScript.LastBackgroundIndex < Images.Count)
                {
                    _Renderer.sprite = Images[GlobalLogicScript.LastBackgroundIndex];
                }
                GlobalLogicScript.LastBackgroundIndex = GlobalLogicScript.LastBackgroundIndex + GlobalLogicScript.BackgroundDelta;
                if (GlobalLogicScript.LastBackgroundIndex > Images.Count - 1)
                {
                    GlobalLogicScript.LastBackgroundIndex = Images.Count - 1;
                    GlobalLogicScript.BackgroundDelta = GlobalLogicScript.BackgroundDelta * -1;
                }
                if (GlobalLogicScript.LastBackgroundIndex < 0)
                {
                    GlobalLogicScript.LastBackgroundIndex = 0;
                    GlobalLogicScript.BackgroundDelta = GlobalLogicScript.BackgroundDelta * -1;
                }
                break;

            default:
                // Integer Range excludes Count, so any image index can be picked.
                _Renderer.sprite = Images[Random.Range(0, Images.Count)];
                break;
        }
    }

    void Update()
    {
        float posX = gameObject.transform.localPosition.x;

        // Simple movement forwards, distance/time..apply delta pos to UFO etc
        float calcX = posX + ((MoveSpeed * GlobalLogicScript.MovementSpeed) * GlobalLogicScript.MovementDirection * -1.0f);
        // Overshoot past a bound carries over: with bounds -10 and 10, -10.5 gives delta 0.5 and
        // becomes 9.5, and 10.5 becomes -9.5.
        if (calcX < GlobalLogicScript.MinWorldX)
        {
            float delta = Mathf.Abs(calcX) - GlobalLogicScript.MaxWorldX;
            calcX = GlobalLogicScript.MaxWorldX - delta;
        }

        if (calcX > GlobalLogicScript.MaxWorldX)
        {
            float delta = Mathf.Abs(calcX) - GlobalLogicScript.MaxWorldX;
            calcX = GlobalLogicScript.MinWorldX + delta;
        }
        gameObject.transform.localPosition = new Vector3(calcX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

        // Darken the sky..
        float darken = GlobalLogicScript.SkyAlpha + 0.5f;
        if (darken > 1.0f)
        {
            darken = 1.0f;
        }
        _Renderer.color = new Color(darken, darken, darken, 1f);
    }
}
