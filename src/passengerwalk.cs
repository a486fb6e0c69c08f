/*
 * Boarding and drop-off walk for the Passenger1 spot, with the stop numbers swapped: a matching
 * click sets Pick at stoppoint 1 and Drop at stoppoint 2. Clicks count only while the Play flag of
 * the speed component is true. Boarding walks to (1915.08, 589.66), is parented to the carriage
 * there, turns in local space to Euler (270, 180, 0), then rises to local y 14.4. Drop-off turns
 * to yaw 180, walks to (545.99, 946.21), turns to −90, walks to (531.5, 946.2), cheers, turns back
 * to 180 and walks to z 868.7, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class passengerwalk : MonoBehaviour
{
    Transform PassBogie;
    Transform traintrack;
    public bool Pick = false;
    bool Drop = false;
    bool done = false;
    /// <summary>
    /// Latches after the first drop-off turn, ending the hold on Play that happens during that
    /// turn.
    /// </summary>
    bool rot;
    /// <summary>
    /// Latches at the first drop-off waypoint; without it, that leg would resume when the passenger
    /// faces 180 again after cheering.
    /// </summary>
    bool rot2;
    /// <summary>
    /// Latched at the boarding waypoint to stop the world-space move.
    /// </summary>
    bool trans;
    /// <summary>
    /// Set once the local turn lands; it starts the rise and is cleared when boarding ends.
    /// </summary>
    bool trans2;
    bool trans3;
    /// <summary>
    /// Set when Cheer starts; it marks the second facing of yaw 180 as the final leg.
    /// </summary>
    bool animcheer = false;
    RaycastHit hit;
    Ray ray;
    GameObject DialogueText;
    // Start is called before the first frame update
    void Start()
    {
        // Each lookup must find an existing object, since reading .transform on a null result
        // throws.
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
                // Held false on every boarding frame until the rise finishes.
                traintrack.GetComponent<speed>().Play = false;
                if (!trans)
                {
                    // Moves at 8 units per second, faster than the 5 used elsewhere, keeping the
                    // current y.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(1915.08f, transform.position.y, 589.66f), 8.0f * Time.deltaTime);
                }
                if (transform.position == new Vector3(1915.08f, transform.position.y, 589.66f))
                {
                    trans = true;
                    // Parenting keeps the world pose, and from here the turn works on
                    // localRotation, so (270, 180, 0) is relative to the carriage; the parent is
                    // reassigned on every frame spent at this waypoint.
                    transform.parent = PassBogie;
                    transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(new Vector3(270, 180, 0)), 250 * Time.deltaTime);
                    if (transform.localRotation == Quaternion.Euler(new Vector3(270, 180, 0)))
                    {
                        trans2 = true;
                    }
                }
                if (trans2)
                {
                    // Moves only local y toward 14.4 at 8 units per second; local x and z are
                    // kept.
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, 14.4f, transform.localPosition.z), 8.0f * Time.deltaTime);
                }
                // Ends boarding once local y is 14.4: it stops the rise, switches to Idle and sets
                // Play true.
                if (transform.localPosition == new Vector3(transform.localPosition.x, 14.4f, transform.localPosition.z))
                {
                    trans2 = false;
                    GetComponent<Animation>().Play("Idle", PlayMode.StopSameLayer);
                    done = true;
                    traintrack.GetComponent<speed>().Play = true;

                }
            }
            else if (Drop)
            {
                if (!rot)
                {
                    // Play is cleared only while this first turn to yaw 180 runs and stays false
                    // until the final leg.
                    traintrack.GetComponent<speed>().Play = false;
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, 180, 0)), 250 * Time.deltaTime);

                }

                if (!rot2)
                {
                    if (transform.rotation == Quaternion.Euler(new Vector3(0, 180, 0)))
                    {
                        rot = true;
                        GetComponent<Animation>()["Walk"].speed = 1.2f;
                        GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                        // Walk is started here rather than before the turn, so the passenger turns
                        // in its current clip.
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(545.99f, transform.position.y, 946.21f), 5.0f * Time.deltaTime);
                    }
                }
                if (transform.position == new Vector3(545.99f, transform.position.y, 946.21f))
                {
                    rot2 = true;
                    // At the first waypoint, turns to −90; the yaw leaves 180, and rot2 also
                    // blocks the leg above.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, -90, 0)), 250 * Time.deltaTime);
                }
                if (transform.rotation == Quaternion.Euler(new Vector3(0, -90, 0)))
                {
                    // Second leg at 8 units per second while facing −90.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(531.5f, transform.position.y, 946.2f), 8.0f * Time.deltaTime);
                }
                if (!animcheer)
                {
                    // Cheer starts once at (531.5, 946.2); WrapMode.Once lets the clip end.
                    if (transform.position == new Vector3(531.5f, transform.position.y, 946.2f))
                    {
                        GetComponent<Animation>()["Cheer"].speed = 1.0f;
                        GetComponent<Animation>()["Cheer"].wrapMode = WrapMode.Once;
                        GetComponent<Animation>().Play("Cheer", PlayMode.StopSameLayer);
                        animcheer = true;
                    }
                }
                if (animcheer)
                {
                    Debug.Log("cheer finished");
                    if (!GetComponent<Animation>().IsPlaying("Cheer"))
                    {
                        GetComponent<Animation>()["Walk"].speed = 1.2f;
                        GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                        // After the clip stops, the passenger turns back to yaw 180 with Walk
                        // requested on every frame.
                        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, 180, 0)), 250 * Time.deltaTime);
                    }
                }
                // Requiring animcheer separates this last leg from the first 180 facing; Play is
                // set true on each of its frames.
                if (transform.rotation == Quaternion.Euler(new Vector3(0, 180, 0)) && animcheer)
                {
                    traintrack.GetComponent<speed>().Play = true;
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(531.83f, transform.position.y, 868.7f), 8.0f * Time.deltaTime);

                }
                if (transform.position == new Vector3(531.83f, transform.position.y, 868.7f))
                {
                    // Destruction happens at the end of the frame, so the flag writes below still
                    // run.
                    GameObject.Destroy(transform.gameObject);
                    done = true;
                    Drop = false;
                }
            }
        }
        if (traintrack.GetComponent<StopTrain>().stoppoint == 1)
        {

            // Unlike the Passenger3 and Passenger4 scripts, clicks count only while Play is true,
            // which excludes the frames where a walk holds it false.
            if (traintrack.GetComponent<speed>().Play)
            {
                if (Input.GetMouseButtonDown(0))
                {

                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Matching is by tag, so a click on any Passenger1-tagged object acts on every
                    // component of this class.
                    if (Physics.Raycast(ray, out hit)
                        && hit.collider.gameObject.tag == "Passenger1")
                    {
                        if (Pick)
                        {
                            Debug.Log("Pick true");
                            StartCoroutine(Text());
                        }
                        else if (!Pick)
                        {
                            Debug.Log("Pick false");
                            Pick = true;
                        }
                    }
                }
            }
        }
        else if (traintrack.GetComponent<StopTrain>().stoppoint == 2)
        {
            if (traintrack.GetComponent<speed>().Play)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit)
                        && hit.collider.gameObject.tag == "Passenger1")
                    {
                        // Detaches from the carriage on every matching click at this stop, before
                        // Drop is tested.
                        transform.parent = null;
                        if (Drop)
                        {
                            Debug.Log("I dont want to get into the train");
                        }
                        else if (!Drop)
                        {
                            Drop = true;
                            Pick = false;
                            // Clearing done re-enables the movement block, which now takes the
                            // Drop branch.
                            done = false;
                        }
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
