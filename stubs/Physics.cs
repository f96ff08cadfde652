// Stand-in for the Unity engine (not the engine): box colliders, raycasts, trigger contacts and the
// camera's rays, written from the engine's documented behaviour. Rotation is left out of the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    /// <summary>A box around its transform's position, its size the transform's scale.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    /// <summary>The box of its mesh's bounds.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public override Bounds bounds => sharedMesh == null ? new Bounds(transform.position, Vector3.zero) :
            new Bounds(transform.position + Vector3.Scale(sharedMesh.bounds.center, transform.lossyScale), Vector3.Scale(sharedMesh.bounds.size, transform.lossyScale));
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray enters within maxDistance, not one it starts in.
        /// Trigger colliders are not hit, as with the project setting "Queries Hit Triggers" off.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity)
        {
            hit = default;
            foreach (var c in Engine.Live<Collider>().Where(c => !c.isTrigger && !c.bounds.Contains(ray.origin)))
                if (c.bounds.IntersectRay(ray, out float distance) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hit = new RaycastHit { collider = c, distance = distance };
                }
            return hit.collider != null;
        }

        /// <summary>Sends OnTriggerEnter/OnTriggerExit to a trigger's object when another collider starts
        /// or stops overlapping it.</summary>
        internal static void Contacts()
        {
            var all = Engine.Live<Collider>().ToList();
            foreach (var trigger in all.Where(c => c.isTrigger))
            {
                var now = all.Where(c => c.gameObject != trigger.gameObject && c.bounds.Overlaps(trigger.bounds)).ToList();
                var before = Engine.contacts.TryGetValue(trigger, out var list) ? list : new List<Collider>();
                Engine.contacts[trigger] = now;
                foreach (var other in now.Except(before)) Send(trigger, "OnTriggerEnter", other);
                foreach (var other in before.Except(now).Where(o => !o.destroyed)) Send(trigger, "OnTriggerExit", other);
            }
        }

        static void Send(Collider trigger, string message, Collider other)
        {
            foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabledNow).ToList())
                Engine.Call(b, message, other);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 1920, pixelHeight = 1080;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>From the camera through a pixel, over the field of view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360), aspect = pixelWidth / (float)pixelHeight;
            var local = new Vector3((2 * position.x / pixelWidth - 1) * tan * aspect, (2 * position.y / pixelHeight - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
