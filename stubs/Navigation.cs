// Stand-in for the Unity engine: navigation. The navmesh is the terrain's surface; agents walk straight to their destination.
using System;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The nearest point of the terrain's surface; false when there is none within maxDistance.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // areaMask is never read, unlike Unity, which samples only the areas it names.
            hit = new NavMeshHit { position = sourcePosition };
            Terrain ground = Object.FindObjectOfType<Terrain>();
            if (!ground)
            {
                return false;
            }
            Vector3 corner = ground.transform.position, size = ground.terrainData.size;
            hit.position.x = Math.Clamp(sourcePosition.x, corner.x, corner.x + size.x);
            hit.position.z = Math.Clamp(sourcePosition.z, corner.z, corner.z + size.z);
            hit.position.y = ground.SampleHeight(hit.position);
            return Vector3.Distance(hit.position, sourcePosition) <= maxDistance;
        }
    }

    public class NavMeshAgent : Component
    {
        public bool enabled = true;
        public float speed = 3.5f;
        public float remainingDistance;
        Vector3 target;
        bool hasPath;

        public Vector3 destination
        {
            get => target;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            remainingDistance = Vector3.Distance(transform.position, target);
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            remainingDistance = 0;
        }

        public bool Warp(Vector3 position)
        {
            transform.position = position;
            return true;
        }

        // Shifts the agent without a path, kept on the navmesh.
        public void Move(Vector3 offset)
        {
            NavMesh.SamplePosition(transform.position + offset, out NavMeshHit hit, Mathf.Infinity, NavMesh.AllAreas);
            transform.position = hit.position;
        }

        void Update()
        {
            if (!enabled || !hasPath)
            {
                return;
            }
            // Full speed from the first frame, with no acceleration or stopping distance, unlike
            // Unity's agent.
            float step = speed * Time.deltaTime;
            remainingDistance = Vector3.Distance(transform.position, target) - step;
            if (remainingDistance <= 0)
            {
                transform.position = target;
                ResetPath();
            }
            else
            {
                transform.position += Vector3.Normalize(target - transform.position) * step;
            }
        }
    }
}

namespace Unity.AI.Navigation
{
    /// <summary>
    /// Empty here: Unity's NavMeshSurface bakes the navmesh, while this stub's navigation reads the
    /// Terrain.
    /// </summary>
    public class NavMeshSurface : UnityEngine.MonoBehaviour
    {
    }
}
