using UnityEngine;

/// <summary>
/// Links each node to the NodeCounter at the same index, so nodeCounters must be at least as long
/// as nodes.
/// </summary>
public class NodeAssigneHandler : MonoBehaviour
{
    public Node[] nodes;
    public NodeCounter[] nodeCounters;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            nodeCounters[i].node = nodes[i];
        }

    }
}
