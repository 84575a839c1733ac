using UnityEngine;

/// <summary>
/// An enemy's health; a rope pull sets it to 0.
/// </summary>
public class StatusInGame : MonoBehaviour
{
    public int hp = 100;
}
