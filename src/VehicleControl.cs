using UnityEngine;

/// <summary>
/// A vehicle's own driving control; RopeThrowController switches it off during a pull.
/// </summary>
public class VehicleControl : MonoBehaviour
{
}
