using UnityEngine;

/// <summary>
/// The vehicle-selection screen. Its camera pose is taken when it wakes, so ResetCameraPos can
/// put the camera back there.
/// </summary>
public class ObjectSelection : MonoBehaviour
{
    public Transform selectionCamera;
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        startPosition = selectionCamera.position;
        startRotation = selectionCamera.rotation;
    }

    public void ResetCameraPos()
    {
        selectionCamera.position = startPosition;
        selectionCamera.rotation = startRotation;
    }
}
