/*
 * Lets a tapped car drive through the children of Target in order. A tap on this object swaps its
 * NavMeshObstacle for a NavMeshAgent and sends it to waypoint 0, and each trigger it enters moves
 * it on to the next. After the last waypoint it turns back into an obstacle and can be tapped
 * again.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarNavigation2 : MonoBehaviour
{

    RaycastHit hit;
    Ray ray;
    public Camera cam1;
    NavMeshAgent agent;

    public Transform Target;
    int i;
    public bool tapped;

    void Update()
    {

        if (Input.GetMouseButtonDown(0) && !tapped)
        {
            ray = cam1.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.transform.tag);
                // Each car runs its own copy, so the hit must be this very object as well as
                // tagged Cars.
                if (hit.transform.tag == "Cars" && hit.transform.gameObject == gameObject)
                {

                    // The obstacle goes off before the agent comes on, so only one of the two is
                    // active at a time.
                    hit.transform.gameObject.GetComponent<NavMeshObstacle>().enabled = false;
                    hit.transform.gameObject.GetComponent<NavMeshAgent>().enabled = true;
                    tapped = true;
                    i = 0;
                    Debug.Log(Target.GetChild(i).name);
                    hit.transform.GetComponent<NavMeshAgent>().SetDestination(Target.GetChild(i).position);

                }

            }

        }

    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("enter");
        if (tapped)
        {

            // Any trigger advances the route: with three waypoints, entries move i from 0 to 1 to
            // 2, and the third entry ends the trip.
            if (i < Target.childCount - 1)
            {
                Debug.Log(Target.childCount);
                i = i + 1;
                hit.transform.GetComponent<NavMeshAgent>().SetDestination(Target.GetChild(i).position);
            }
            else
            {
                tapped = false;


                hit.transform.GetComponent<NavMeshAgent>().SetDestination(Target.GetChild(i).position);
                gameObject.GetComponent<NavMeshAgent>().enabled = false;
                gameObject.GetComponent<NavMeshObstacle>().enabled = true;


            }

        }

    }

}
