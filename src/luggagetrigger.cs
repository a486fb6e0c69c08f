/*
 * Marks luggage as packed while it is inside this trigger. Entering Luggage is retagged
 * PackedLuggage and moved under parent2, and leaving reverses both changes, using parent1.
 */
using UnityEngine;

public class luggagetrigger : MonoBehaviour
{
    public Transform parent1;
    public Transform parent2;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Luggage")
        {
            Debug.Log("Entered");
            other.gameObject.tag = "PackedLuggage";
            other.gameObject.transform.parent = parent2;

        }
    }


    void OnTriggerExit(Collider other)
    {
        Debug.Log("Exited");
        // Only PackedLuggage is reverted, so any other object that leaves the trigger only writes
        // a log entry.
        if (other.gameObject.tag == "PackedLuggage")
        {
            other.gameObject.tag = "Luggage";
            Debug.Log("Exited");
            other.gameObject.transform.parent = parent1;
        }
    }
}
