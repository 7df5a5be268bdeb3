// A stand-in for the Unity engine: the components the scripts use, with no renderer and no sound device.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    // Plays nothing: Play makes isPlaying true until Stop
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public float panStereo;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    // Mass 1: a force adds to the velocity for one step
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    // A box: size times the transform's scale, centred on its position
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
        public bool isTrigger;

        internal float Left
        {
            get { return transform.localPosition.x - Mathf.Abs(size.x * transform.localScale.x) / 2f; }
        }

        internal float Right
        {
            get { return transform.localPosition.x + Mathf.Abs(size.x * transform.localScale.x) / 2f; }
        }

        internal float Bottom
        {
            get { return transform.localPosition.y - Mathf.Abs(size.y * transform.localScale.y) / 2f; }
        }

        internal float Top
        {
            get { return transform.localPosition.y + Mathf.Abs(size.y * transform.localScale.y) / 2f; }
        }

        internal bool Contains(Vector2 point)
        {
            return point.x >= Left && point.x <= Right && point.y >= Bottom && point.y <= Top;
        }

        internal bool Overlaps(Collider2D other)
        {
            return Left < other.Right && other.Left < Right && Bottom < other.Top && other.Bottom < Top;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        // The nearest box the ray meets; an origin inside a box hits it there
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float nearestDistance = float.MaxValue;
            foreach (Collider2D box in Engine.Colliders())
            {
                float enter = 0f;
                float exit = float.MaxValue;
                if (!Slab(origin.x, direction.x, box.Left, box.Right, ref enter, ref exit)
                    || !Slab(origin.y, direction.y, box.Bottom, box.Top, ref enter, ref exit)
                    || enter >= nearestDistance)
                {
                    continue;
                }
                nearestDistance = enter;
                nearest.collider = box;
                nearest.point = new Vector2(origin.x + direction.x * enter, origin.y + direction.y * enter);
            }
            return nearest;
        }

        // Narrows the ray's span [enter, exit] to where it is between min and max on one axis
        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0f)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction;
            float b = (max - origin) / direction;
            enter = System.Math.Max(enter, System.Math.Min(a, b));
            exit = System.Math.Min(exit, System.Math.Max(a, b));
            return enter <= exit;
        }
    }
}
