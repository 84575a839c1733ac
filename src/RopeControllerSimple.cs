using UnityEngine;

/// <summary>
/// The type of RopeThrowController.ropeSimple, which nothing assigns or reads.
/// </summary>
public class RopeControllerSimple : MonoBehaviour
{
}
