/*
 * Handles the passenger for the Passenger4 tag using the same click and flag scheme: a matching
 * click sets Pick at stoppoint 2 and Drop at stoppoint 1. Boarding is one move to (554.85, 954.77)
 * followed by a Slerp turn to yaw 0, after which the passenger is parented to the carriage.
 * Drop-off turns to yaw 90, walks to (1913.74, 588.84), turns to 180, walks to z 573.16, cheers,
 * turns back to 90 and walks to x 2003, then destroys itself. The Play flag of the speed component
 * is held false during each walk and set true near its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Passenger4 : MonoBehaviour
{
    Transform PassBogie;
    Transform traintrack;
    RaycastHit hit;
    Ray ray;
    public bool Pick = false;
    bool Drop = false;
    bool done = false;
    /// <summary>
    /// Latched at the boarding waypoint to stop the move, and required before the yaw-0 check can
    /// end boarding.
    /// </summary>
    bool trans1 = false;
    bool trans2 = false;
    bool trans3 = false;
    bool trans4 = false;
    bool droptrans1 = false;
    /// <summary>
    /// Latches after the first turn to yaw 90 so the Play hold and the turn stop repeating.
    /// </summary>
    bool droprot1 = false;
    bool rot = false;
    /// <summary>
    /// Set when Cheer starts; it separates the first facing of yaw 90 from the second one after the
    /// cheer.
    /// </summary>
    bool animcheer = false;

    GameObject DialogueText;
    // Start is called before the first frame update
    void Start()
    {
        // These names must resolve to existing objects when Start runs, or reading .transform on
        // the null result throws.
        PassBogie = GameObject.Find("Torus_002").transform;
        traintrack = GameObject.Find("tracks").transform;
        DialogueText = GameObject.Find("Talk-Ballon500");
    }

    // Update is called once per frame
    void Update()
    {
        if (!done)
        {
            if (Pick && !Drop)
            {
                GetComponent<Animation>()["Walk"].speed = 1.2f;
                GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                // Held false on every boarding frame until boarding completes.
                traintrack.GetComponent<speed>().Play = false;
                if (!trans1)
                {
                    // Moves at 5 units per second and keeps the current y, so only x and z are
                    // compared below.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(554.85f, transform.position.y, 954.77f), 5.0f * Time.deltaTime);
                }
                if (transform.position == new Vector3(554.85f, transform.position.y, 954.77f))
                {
                    trans1 = true;
                    // Slerp with a factor of 5 × deltaTime closes a fixed share of the remaining
                    // angle each frame, about 8% at 60 fps, so it never lands exactly; ending
                    // relies on Unity's quaternion == tolerating a tiny difference.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 5.0f * Time.deltaTime);
                }
                // trans1 prevents a passenger that already faces yaw 0 from ending boarding before
                // it reaches the waypoint.
                if (trans1 && transform.rotation == Quaternion.Euler(0, 0, 0))
                {
                    transform.parent = PassBogie;
                    GetComponent<Animation>().Play("Idle", PlayMode.StopSameLayer);
                    done = true;
                    traintrack.GetComponent<speed>().Play = true;
                }
            }
            else if (Drop)
            {
                if (!droprot1)
                {
                    traintrack.GetComponent<speed>().Play = false;
                    GetComponent<Animation>()["Walk"].speed = 1.2f;
                    GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                    // Turns at 250 degrees per second; from a yaw of 0 the 90 degree turn takes
                    // about 0.36 s.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, 90, 0)), 250 * Time.deltaTime);
                }
                // Checking !animcheer keeps this first leg from resuming when the passenger faces
                // 90 again after cheering.
                if (transform.rotation == Quaternion.Euler(new Vector3(0, 90, 0)) && !animcheer)
                {
                    droprot1 = true;
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(1913.74f, transform.position.y, 588.84f), 5.0f * Time.deltaTime);
                }
                if (transform.position == new Vector3(1913.74f, transform.position.y, 588.84f))
                {
                    // At the first waypoint, turns to 180; once the yaw leaves 90, the leg above
                    // stops.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, 180, 0)), 250 * Time.deltaTime);
                }
                if (transform.rotation == Quaternion.Euler(new Vector3(0, 180, 0)))
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(1913.74f, transform.position.y, 573.16f), 5.0f * Time.deltaTime);
                }
                if (!animcheer)
                {
                    // Cheer starts once, at the second waypoint; WrapMode.Once lets IsPlaying turn
                    // false when it ends.
                    if (transform.position == new Vector3(1913.74f, transform.position.y, 573.16f))
                    {
                        GetComponent<Animation>()["Cheer"].speed = 1.0f;
                        GetComponent<Animation>()["Cheer"].wrapMode = WrapMode.Once;
                        GetComponent<Animation>().Play("Cheer", PlayMode.StopSameLayer);
                        animcheer = true;
                    }
                }
                // Walk is requested on every frame of the turn back to yaw 90.
                if (animcheer && !GetComponent<Animation>().IsPlaying("Cheer"))
                {
                    GetComponent<Animation>()["Walk"].speed = 1.2f;
                    GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 90, 0), 250 * Time.deltaTime);
                }

                // Requires animcheer so that only the post-cheer facing of 90 starts the final
                // leg; Play is set true on each of its frames.
                if (transform.rotation == Quaternion.Euler(0, 90, 0) && animcheer)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(2003, transform.position.y, 573.2f), 5.0f * Time.deltaTime);
                    traintrack.GetComponent<speed>().Play = true;
                }
                if (transform.position == new Vector3(2003, transform.position.y, 573.2f))
                {
                    // Destruction is deferred to the end of the frame, so the flag writes below
                    // still run.
                    GameObject.Destroy(transform.gameObject);
                    done = true;
                    Drop = false;
                }
            }
        }


        if (traintrack.GetComponent<StopTrain>().stoppoint == 1)
        {

            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Matching is by tag, so a click on any Passenger4-tagged object acts on every
                // component of this class.
                if (Physics.Raycast(ray, out hit)
                    && hit.collider.gameObject.tag == "Passenger4")
                {
                    // Detaches from the carriage on each matching click at this stop.
                    transform.parent = null;
                    if (Drop)
                    {
                        Debug.Log("I dont want to get into the train");
                    }
                    else if (!Drop)
                    {
                        Drop = true;
                        Pick = false;
                        // Clearing done re-enables the movement block, which now takes the Drop
                        // branch.
                        done = false;
                    }
                }
            }
        }
        else if (traintrack.GetComponent<StopTrain>().stoppoint == 2)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit)
                    && hit.collider.gameObject.tag == "Passenger4")
                {
                    if (Pick)
                    {
                        // A second click after Pick shows the dialogue balloon for 1.5 s.
                        StartCoroutine(Text());
                    }
                    else if (!Pick)
                    {
                        Pick = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the balloon sprite and its PassengerDialogue mesh, waits 1.5 s of scaled time, then
    /// hides both.
    /// </summary>
    IEnumerator Text()
    {
        DialogueText.GetComponent<SpriteRenderer>().enabled = true;
        DialogueText.transform.Find("PassengerDialogue").GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        DialogueText.GetComponent<SpriteRenderer>().enabled = false;
        DialogueText.transform.Find("PassengerDialogue").GetComponent<MeshRenderer>().enabled = false;
    }
}
