/*
 * When an object carrying the tag in tagObj enters the trigger, a check is scheduled 20 seconds
 * later that sets the global success flag unless the game is already over.
 */
using UnityEngine;

public class MegaRampFinishedPoint : MonoBehaviour
{
    public string tagObj = "vehicle_collider";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(tagObj))
        {
            Debug.Log(other.gameObject.name);
            print("isCollision_On");
            Invoke(nameof(GameSuccess), 20f);
        }
    }

    private void GameSuccess()
    {
        if (!GlobalConstant.isGameOver)
        {
            GlobalConstant.isGameSuccess = true;
        }
    }
}
