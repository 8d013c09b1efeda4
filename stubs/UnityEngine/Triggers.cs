// Stand-in for the Unity engine's trigger events: after each fixed step, a rigidbody's box collider that
// begins to overlap another object's box collider (world axis-aligned boxes) sends OnTriggerEnter(other)
// to the rigidbody's object, as Unity does for colliders marked as triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    static class Triggers
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
            Vector3 sa = Vector3.Scale(a.transform.lossyScale, a.size), sb = Vector3.Scale(b.transform.lossyScale, b.size);
            return Mathf.Abs(ca.x - cb.x) * 2 <= Mathf.Abs(sa.x) + Mathf.Abs(sb.x)
                && Mathf.Abs(ca.y - cb.y) * 2 <= Mathf.Abs(sa.y) + Mathf.Abs(sb.y)
                && Mathf.Abs(ca.z - cb.z) * 2 <= Mathf.Abs(sa.z) + Mathf.Abs(sb.z);
        }

        internal static void Step(IEnumerable<Component> components)
        {
            List<BoxCollider> boxes = components.OfType<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (BoxCollider own in boxes.Where(b => b.GetComponent<Rigidbody>() != null))
            {
                foreach (BoxCollider other in boxes)
                {
                    if (other.transform.root == own.transform.root || !Overlap(own, other))
                        continue;
                    var pair = new KeyValuePair<Collider, Collider>(own, other);
                    now.Add(pair);
                    if (!touching.Contains(pair) && own.gameObject.activeInHierarchy)
                        own.gameObject.SendMessage("OnTriggerEnter", other);
                }
            }
            touching = now;
        }
    }
}
