/*
 * Drives one passenger through a boarding walk and a later drop-off walk, moving it a little on
 * each frame in Update. A left click that raycasts onto an object tagged Passenger3 sets Pick when
 * StopTrain.stoppoint is 2 and sets Drop when it is 1; the movement block then runs until done is
 * set. Each walk is a chain of checks run every frame in order: move to a waypoint, turn once
 * exactly there, then move again once exactly turned. While walking it holds the Play flag of the
 * speed component false, and sets it true again on finishing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Passenger3 : MonoBehaviour
{
    /// <summary>
    /// Carriage transform found by name in Start; the passenger is parented to it when boarding
    /// ends.
    /// </summary>
    Transform PassBogie;
    /// <summary>
    /// Read and written every frame for its speed and StopTrain components, so Start must have
    /// found it before the first Update.
    /// </summary>
    Transform traintrack;
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// Set by a matching click at stoppoint 2; with Drop false it selects the boarding branch.
    /// </summary>
    public bool Pick = false;
    /// <summary>
    /// Takes precedence over Pick in Update; a click at stoppoint 1 sets it, and destruction clears
    /// it.
    /// </summary>
    bool Drop = false;
    /// <summary>
    /// While true the whole movement block is skipped; the drop-off click clears it so the walk can
    /// run again.
    /// </summary>
    bool done = false;
    bool rot1 = false;
    bool rot2 = false;
    bool rot3 = false;
    /// <summary>
    /// Latched at the first boarding waypoint so the move toward it stops, and so the final yaw-0
    /// check cannot pass before the passenger has arrived.
    /// </summary>
    bool trans1 = false;
    bool trans2 = false;
    bool cheeranim;
    bool idealanim;
    /// <summary>
    /// Set when Cheer starts; the walk-away steps then wait until the clip stops playing.
    /// </summary>
    bool animcheer = false;

    GameObject DialogueText;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has the name, and reading .transform
        // then throws, so these objects must exist when the passenger is created.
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
                // Held false on every boarding frame until the final step sets it true.
                traintrack.GetComponent<speed>().Play = false;
                if (!trans1)
                {
                    // MoveTowards keeps the current y and covers at most 5 units per second, about
                    // 0.083 units per frame at 60 fps, returning the exact target once within one
                    // step, so the equality check below can pass.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(546.8f, transform.position.y, 944.91f), 5.0f * Time.deltaTime);
                }
                // At the waypoint, turns toward yaw 180 at 250 degrees per second; from a spawn
                // yaw of 111 that is 69 degrees, about 0.28 s.
                if (transform.position == new Vector3(546.8f, transform.position.y, 944.91f))
                {
                    trans1 = true;
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 180, 0), 250 * Time.deltaTime);
                }
                // Unity's quaternion == tolerates a tiny difference, so this passes once
                // RotateTowards lands on 180 and stays true for the whole second leg.
                if (transform.rotation == Quaternion.Euler(0, 180, 0))
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(545.69f, transform.position.y, 933.21f), 5.0f * Time.deltaTime);
                }
                // At the second waypoint, turns back toward yaw 0; as soon as yaw leaves 180 the
                // move above stops applying.
                if (transform.position == new Vector3(545.69f, transform.position.y, 933.21f))
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 0, 0), 250 * Time.deltaTime);
                }
                // A rotation of 0 once the first waypoint is reached is the end state; the
                // passenger is parented to the carriage so it rides along with it.
                if (trans1 && transform.rotation == Quaternion.Euler(0, 0, 0))
                {
                    transform.parent = PassBogie;
                    GetComponent<Animation>().Play("Idle", PlayMode.StopSameLayer);
                    // Stops all further movement; the passenger stays parented until a click at
                    // stoppoint 1 detaches it.
                    done = true;
                    traintrack.GetComponent<speed>().Play = true;
                }
            }
            else if (Drop)
            {

                // Latches after the turn to yaw -90, so this block, including the hold on Play,
                // runs only during that turn.
                if (!rot3)
                {
                    GetComponent<Animation>()["Walk"].speed = 1.2f;
                    GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                    traintrack.GetComponent<speed>().Play = false;
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, -90, 0), 250 * Time.deltaTime);
                }
                if (transform.rotation == Quaternion.Euler(0, -90, 0))
                {
                    rot3 = true;
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(1915, transform.position.y, 598.5f), 5.0f * Time.deltaTime);
                }
                if (transform.position == new Vector3(1915, transform.position.y, 598.5f))
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 180, 0), 250 * Time.deltaTime);
                }
                if (transform.rotation == Quaternion.Euler(0, 180, 0))
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(1915, transform.position.y, 572.6f), 5.0f * Time.deltaTime);
                }
                // Cheer starts once, at (1915, 572.6); WrapMode.Once lets the clip end so
                // IsPlaying can turn false.
                if (!animcheer)
                {
                    if (transform.position == new Vector3(1915, transform.position.y, 572.6f))
                    {
                        GetComponent<Animation>()["Cheer"].speed = 1.0f;
                        GetComponent<Animation>()["Cheer"].wrapMode = WrapMode.Once;
                        GetComponent<Animation>().Play("Cheer", PlayMode.StopSameLayer);
                        animcheer = true;
                    }
                }
                // After the cheer, Walk is requested again on every frame while the passenger
                // turns to yaw 90.
                if (animcheer && !GetComponent<Animation>().IsPlaying("Cheer"))
                {
                    GetComponent<Animation>()["Walk"].speed = 1.2f;
                    GetComponent<Animation>().Play("Walk", PlayMode.StopSameLayer);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 90, 0), 250 * Time.deltaTime);
                }

                // Facing 90 releases Play and walks to x 2003; the yaw-180 leg above no longer
                // applies because the yaw has changed.
                if (transform.rotation == Quaternion.Euler(0, 90, 0))
                {
                    traintrack.GetComponent<speed>().Play = true;
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(2003, transform.position.y, 572.6f), 5.0f * Time.deltaTime);
                }
                if (transform.position == new Vector3(2003, transform.position.y, 572.6f))
                {
                    // Destroy takes effect after the current update, so the flag writes below
                    // still run this frame.
                    GameObject.Destroy(transform.gameObject);
                    done = true;
                    Drop = false;
                }
            }
        }

        // Click handling runs every frame whether or not done is set.
        if (traintrack.GetComponent<StopTrain>().stoppoint == 1)
        {

            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The test is on the hit object's tag rather than on this object, so a click on
                // any object tagged Passenger3 acts on every component of this class.
                if (Physics.Raycast(ray, out hit)
                    && hit.collider.gameObject.tag == "Passenger3")
                {
                    // Detaches from the carriage on every matching click, before Drop is tested.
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
                    && hit.collider.gameObject.tag == "Passenger3")
                {
                    if (Pick)
                    {
                        // A click on a passenger already picked shows the dialogue balloon
                        // instead.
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
    /// Shows the balloon sprite and its PassengerDialogue child mesh, waits 1.5 s of scaled time,
    /// then hides both; overlapping clicks start separate coroutines, and the first to finish hides
    /// the balloon.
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
