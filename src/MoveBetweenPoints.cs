using UnityEngine;

/// <summary>
/// Moves the object along local x by 0.1 units per frame, so its speed depends on frame rate.
/// </summary>
public class MoveBetweenPoints : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Update()
    {
        transform.Translate(Vector2.right * 0.1f);
        if(transform.position.x <= 4)
        {
            transform.Translate(-Vector2.right * 0.1f);
        }

        // An exact float compare, so this branch only runs if x lands on -4 precisely.
        if(transform.position.x == -4)
        {
            transform.Translate(Vector2.right * 0.1f);
        }
    }
}
