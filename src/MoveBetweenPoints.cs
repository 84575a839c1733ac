using UnityEngine;

/// <summary>
/// Moves the object along local x by 0.1 units per frame, so its speed depends on frame rate,
/// and turns back at x = 4 and x = -4.
/// </summary>
public class MoveBetweenPoints : MonoBehaviour
{
    float step = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Update()
    {
        transform.Translate(Vector2.right * step);
        if(transform.position.x >= 4)
        {
            step = -0.1f;
        }

        if(transform.position.x <= -4)
        {
            step = 0.1f;
        }
    }
}
