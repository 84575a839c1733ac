using UnityEngine;

/// <summary>
/// The hero's ground control; RopeThrowController switches it off while clinging or flying.
/// </summary>
public class ThirdPersonUserControl : MonoBehaviour
{
}
