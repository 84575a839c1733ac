/*
 * Holds a checkpoint number, starting at zero, and a node reference.
 */
using UnityEngine;

public class NodeCounter : MonoBehaviour
{
    public int CheckPointNum=0;
    public Node node;
}
