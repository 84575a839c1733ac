using UnityEngine;

/// <summary>
/// The play scene's controller; Instance is set when it wakes.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public Camera camera;

    void Awake()
    {
        Instance = this;
    }
}
