using UnityEngine;

public enum ControlMode { simple, touch }

/// <summary>
/// Holds the control mode: keys and axes in simple mode, on-screen sticks and buttons in touch
/// mode. manager is set when it wakes.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl manager;
    public ControlMode controlMode;

    void Awake()
    {
        manager = this;
    }
}
