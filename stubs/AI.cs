// Stand-in for the Unity engine's navigation module: the NavMesh is flat walkable ground at
// y = 0, all of it area 0 (mask bit 1), and an agent walks straight to its destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
    }

    public static class NavMesh
    {
        const int walkableMask = 1;

        /// <summary>The nearest ground point within maxDistance, on an area in areaMask.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z), distance = System.Math.Abs(sourcePosition.y) };
            return (areaMask & walkableMask) != 0 && hit.distance <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; set; }
        /// <summary>True from SetDestination until the agent plans the path on its next frame.</summary>
        public bool pathPending { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = pathPending = true;
            return true;
        }

        public Vector3 desiredVelocity
        {
            get
            {
                var toGo = destination - transform.position;
                return hasPath && toGo.magnitude > 0.01f ? toGo.normalized * speed : Vector3.zero;
            }
        }

        void Update()
        {
            pathPending = false;
            if (!hasPath) return;
            var toGo = destination - transform.position;
            if (toGo.magnitude <= speed * Time.deltaTime) transform.position = destination;
            else transform.position += toGo.normalized * speed * Time.deltaTime;
        }
    }
}
