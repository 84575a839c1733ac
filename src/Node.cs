using UnityEngine;

/// <summary>
/// A checkpoint node; NodeAssigneHandler links each one to its NodeCounter.
/// </summary>
public class Node : MonoBehaviour
{
}
