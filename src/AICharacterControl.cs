using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A pedestrian or a vehicle of the traffic, walking on the NavMesh.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public float fleeDistance = 20;
    NavMeshAgent agent;
    Animator animator;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Runs off to a NavMesh point fleeDistance away in a random direction.
    /// </summary>
    public void RunOnFire()
    {
        animator.SetBool("isRun", true);
        Vector3 away = Random.insideUnitSphere;
        away.y = 0;
        NavMeshHit hit;
        if (NavMesh.SamplePosition(transform.position + away.normalized * fleeDistance, out hit, fleeDistance, 1))
        {
            agent.SetDestination(hit.position);
        }
    }
}
