using UnityEngine;

/// <summary>
/// The hero's health; RopeThrowController switches it off while clinging or flying.
/// </summary>
public class HealthController : MonoBehaviour
{
}
