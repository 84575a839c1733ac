using UnityEngine;

/// <summary>
/// The in-game pause menu, on a child of the object holding SceneAndURLLoader.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        gameObject.SetActive(false);
    }
}
