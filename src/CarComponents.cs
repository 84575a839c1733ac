using UnityEngine;

/// <summary>
/// Parts of a car that other scripts switch: the door-handle trigger the player enters by.
/// </summary>
public class CarComponents : MonoBehaviour
{
    public Collider handleTrigger;
}
