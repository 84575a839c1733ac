using UnityEngine;
using UnityEngine.AI;
/// <summary>
/// Pedestrian that wanders on the NavMesh and heads for the player to attack when hit during a
/// fight.
/// </summary>
public class NavmeshController : MonoBehaviour
{
    NavMeshAgent agent;
    Animator h_animator;
    Transform player;
    bool isAttack;
    // Start is called before the first frame update
    void Start()
    {
        h_animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindWithTag("Player").transform;

        // Gives an idle agent an initial random destination within 10 units.
        if (agent.desiredVelocity.magnitude < 0.1f)
        {
            agent.SetDestination(RandomNavmeshLocation(10));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (agent.enabled)
        {
            // A new random goal within 20 units once the agent has reached the last one.
            if (!agent.pathPending && agent.desiredVelocity.magnitude < 0.1f)
            {
                agent.SetDestination(RandomNavmeshLocation(20));
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // player is the object tagged "Player", found in Start.
        if(other.gameObject.tag == "fightingOrgan" && GlobalConstant.isAttack)
        {
            agent.SetDestination(player.transform.position);
            isAttack=true;
            AttackAnimControl(isAttack);
        }

    }
    void AttackAnimControl(bool h_attack)
    {
        h_animator.SetBool("isAttack", h_attack);
        h_animator.SetBool("isRun", !h_attack);
    }
    /// <summary>
    /// Returns a random NavMesh point within radius of this object, sampling area mask 1 only; with
    /// no hit it returns Vector3.zero, the world origin.
    /// </summary>
    public Vector3 RandomNavmeshLocation(float radius)
    {
        Vector3 randomDirection = Random.insideUnitSphere * radius;
        randomDirection += transform.position;
        NavMeshHit hit;
        Vector3 finalPosition = Vector3.zero;
        if (NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }
        return finalPosition;
    }
}
