/*
 * Scans every 0.2 seconds for AICharacterControl components on colliders within radius of
 * areaCenterPoint, then reacts to global flags. When runOnFire or policeManActive is set, each
 * enabled character found gets RunOnFire and is dropped from the list, then that flag is cleared.
 * While inCar is set, handle triggers of nearby Vehicle-tagged objects are hidden; after leaving
 * the car they are shown again once, guarded by isOutofCarnearobj.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

public class NearObjectController : MonoBehaviour
{
    public Transform areaCenterPoint;
    public List<AICharacterControl> nearObjects= new List<AICharacterControl>();
    public float radius = 30;
    private Collider[] objects;

    private StatusInGame status;



    public enum CharacterAction { Fighter, Runner, Shooter, PoliceManStatic, PoliceMan, Other }







    void Start()
    {
        // Cleared at start so a value still set in the static GlobalConstant does not fire on the
        // first scan.
        GlobalConstant.runOnFire = false;
        StartCoroutine(FindNearestObject());
    }



    public IEnumerator FindNearestObject()
    {
        while (true)
        {
            // The list is rebuilt on each pass; several colliders on one object each add that
            // object's component, giving duplicate entries.
            objects = Physics.OverlapSphere(areaCenterPoint.transform.position, radius);
            nearObjects =
                (from objs in objects
                 where objs.GetComponent<AICharacterControl>() != null
                 select objs.GetComponent<AICharacterControl>()).ToList();

            nearObjects = nearObjects.Where(d => d != null).ToList();
           
            // Nothing below runs when no character is in range, so flags stay set until one is.
            if (nearObjects.Count > 0)
            {
                if (GlobalConstant.runOnFire)
                {
                  IsFire();
                }

                if (GlobalConstant.policeManActive)
                {
                    // Runs after IsFire in the same pass, so if both flags were set, only the
                    // disabled characters left behind by IsFire reach here.
                    PoliceManFire();
                }

                if (GlobalConstant.inCar)
                {
                    for (int i = 0; i < nearObjects.Count; i++)
                    {
                        // A Vehicle-tagged object must also carry CarComponents with handleTrigger
                        // assigned.
                        if (nearObjects[i].CompareTag("Vehicle"))
                        {
                            nearObjects[i].GetComponent<CarComponents>().handleTrigger.gameObject.SetActive(false);
                        }
                    }
                    GlobalConstant.isOutofCarnearobj = false;
                }
                else if (GlobalConstant.isOutofCarnearobj == false)
                {
                    for (int i = 0; i < nearObjects.Count; i++)
                    {
                        if (nearObjects[i].CompareTag("Vehicle"))
                        {
                            nearObjects[i].GetComponent<CarComponents>().handleTrigger.gameObject.SetActive(true);
                        }
                    }
                    GlobalConstant.isOutofCarnearobj = true;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    
    public void IsFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();

                // RemoveAt shifts later items down, so i-- revisits the same index; disabled
                // characters stay in the list.
                nearObjects.RemoveAt(i);
                i--;
            }
        }
        GlobalConstant.runOnFire = false;
    }

    public void PoliceManFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
                i--;
            }
        }
        GlobalConstant.policeManActive = false;
    }
}
