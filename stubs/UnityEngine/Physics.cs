// Stand-in for the Unity engine's physics, plain: sphere colliders, bodies that move by their
// velocity, trigger and collision messages, line, ray and sphere queries; NavMeshAgent moves straight.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// ForceMode and mass are ignored: the push goes straight into velocity, whereas Unity
        /// applies it according to the mode and the body's mass.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float dist = d.magnitude;
            if (dist <= explosionRadius) velocity = velocity + d.normalized * explosionForce * (1 - dist / explosionRadius);
        }
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static readonly Dictionary<(int, int), (SphereCollider, SphereCollider)> touching = new Dictionary<(int, int), (SphereCollider, SphereCollider)>();

        /// <summary>
        /// Only SphereColliders are gathered, so other collider shapes never touch or get hit;
        /// Unity tests every collider type.
        /// </summary>
        static List<SphereCollider> Live()
        {
            var list = new List<SphereCollider>();
            foreach (GameObject go in EngineLoop.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is SphereCollider s && s.enabled) list.Add(s);
            return list;
        }

        static bool Live(SphereCollider s) { return s && s.enabled && s.gameObject.activeInHierarchy; }

        static bool SameBody(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// Every layer but 2, Ignore Raycast.
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static void Clear() { touching.Clear(); }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in EngineLoop.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                var body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                {
                    if (body.useGravity) body.velocity = body.velocity + Vector3.up * (-9.81f * dt);
                    go.transform.position = go.transform.position + body.velocity * dt;
                }
                var agent = go.GetComponent<AI.NavMeshAgent>();
                if (agent != null && agent.enabled) agent.Move(dt);
            }

            List<SphereCollider> all = Live();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if (SameBody(a.transform, b.transform)) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (touching.ContainsKey(key)) continue;
                    touching[key] = (a, b);
                    // Messages fire here whether or not either object has a Rigidbody; Unity sends
                    // them only when at least one of the two colliders has one.
                    Enter(a, b);
                }
            foreach (var pair in touching.ToList())
            {
                if (now.Contains(pair.Key)) continue;
                touching.Remove(pair.Key);
                var (a, b) = pair.Value;
                // Only trigger pairs get an exit message; Unity also sends OnCollisionExit, and
                // sends the Stay messages on each step while the two touch.
                if (Live(a) && Live(b) && (a.isTrigger || b.isTrigger))
                {
                    EngineLoop.Send(a.gameObject, "OnTriggerExit", b);
                    if (Live(b)) EngineLoop.Send(b.gameObject, "OnTriggerExit", a);
                }
            }
        }

        static void Enter(SphereCollider a, SphereCollider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                EngineLoop.Send(a.gameObject, "OnTriggerEnter", b);
                if (Live(a) && Live(b)) EngineLoop.Send(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            var contact = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) * 0.5f } };
            EngineLoop.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contact });
            if (Live(a) && Live(b)) EngineLoop.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contact });
        }

        /// Distance along the ray to where it enters the sphere; a ray that starts inside misses.
        static float Enters(Vector3 origin, Vector3 dir, SphereCollider s)
        {
            Vector3 oc = origin - s.transform.position;
            float c = oc.sqrMagnitude - s.radius * s.radius;
            if (c <= 0) return -1;
            float b = Vector3.Dot(oc, dir);
            float disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - MathF.Sqrt(disc);
            return t >= 0 ? t : -1;
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (SphereCollider s in Live())
            {
                if ((layerMask & (1 << s.gameObject.layer)) == 0) continue;
                float t = Enters(origin, dir, s);
                if (t >= 0 && t <= maxDistance) hits.Add(new RaycastHit { collider = s, point = origin + dir * t, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            List<RaycastHit> hits = Cast(start, end - start, Vector3.Distance(start, end), DefaultRaycastLayers);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Where(s => (layerMask & (1 << s.gameObject.layer)) != 0
                                  && Vector3.Distance(s.transform.position, position) < radius + s.radius).ToArray<Collider>();
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        bool hasDestination;
        Vector3 target;
        public Vector3 destination { get { return target; } set { target = value; hasDestination = true; } }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        internal void Move(float dt)
        {
            // Moves in a straight line at full speed through anything; Unity's agent follows a
            // path on a baked NavMesh, with acceleration, turning speed and stopping distance.
            if (!isStopped && hasDestination) transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
        }
    }
}
