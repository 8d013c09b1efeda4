// Stand-in for the Unity engine: colliders, rigidbodies (velocity moves the object each fixed step),
// a camera whose screen points map straight onto the world plane, raycasts against box colliders,
// and the renderer, audio and animation components as plain holders (no drawing, no sound).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody>(); }
        }

        // World-space axis-aligned bounds.
        public virtual bool Contains(Vector3 point)
        {
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override bool Contains(Vector3 point)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(transform.lossyScale, size);
            return Mathf.Abs(point.x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(point.y - c.y) <= Mathf.Abs(s.y) / 2;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - explosionPosition;
            if (d.magnitude <= explosionRadius)
                velocity += (d.normalized + Vector3.up * upwardsModifier) * (explosionForce / 100f);
        }
    }

    public static class Physics
    {
        // Casts along the ray against the active, enabled colliders; the nearest one the ray meets is hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Component c in EngineDriver.AllComponents())
            {
                var col = c as Collider;
                if (col == null || !col.enabled || !col.gameObject.activeInHierarchy)
                    continue;
                float along = Vector3.Dot(col.transform.position - ray.origin, ray.direction);
                if (along < 0 || along > maxDistance || (found && along >= hitInfo.distance))
                    continue;
                Vector3 point = ray.GetPoint(along);
                if (col.Contains(point))
                {
                    hitInfo.collider = col;
                    hitInfo.distance = along;
                    hitInfo.point = point;
                    found = true;
                }
            }
            return found;
        }
    }

    public class Camera : Behaviour
    {
        // Screen pixels map one to one onto the camera's local x/y plane; the ray looks along its forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = transform.TransformPoint(new Vector3(position.x, position.y, 0));
            return new Ray(origin, transform.forward);
        }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }
    }
}
