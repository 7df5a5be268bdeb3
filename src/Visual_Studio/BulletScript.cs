/*
 * Destroys its own game object once two seconds have passed since its Start ran.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    float _BulletLifetime;

    void Start()
    {
        _BulletLifetime = Time.time + 2.0f;
    }

    void Update()
    {
        // Fly on off screen and destroy..
        if (Time.time > _BulletLifetime)
        {
            Destroy(gameObject);
        }
    }
}
