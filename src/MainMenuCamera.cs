using UnityEngine;

/// <summary>
/// Eases the menu camera toward target each frame; with speed 1 at 60 fps it closes about 1/60 of
/// the remaining gap per frame.
/// </summary>
public class MainMenuCamera : MonoBehaviour
{
    public Transform target;
    Quaternion targetlook;
 
    public float distance;
    Vector3 destination;
    Vector3 projection;

    public bool IsFirstSceneCam = false;
    public GameObject scene2;

    // Start is called before the first frame update
    void Start()
    {
    }

    public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        // Lerp by deltaTime never quite arrives, so the camera slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * speed);
    }
}
