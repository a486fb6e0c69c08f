/*
 * Animation events fired by this object's clip drive several scenes: they start and stop ping-pong
 * movement on animal groups with their sounds, start and reset domino chains, launch balloons,
 * grow shapes, rotate and reset rainbow and ring pieces, and show, blast and restore groups of
 * dashing pieces. StopSheep and StopCow set dec_Volume, and Update then fades the shared
 * AudioSource out while the clip runs. DashObjGenerator snapshots the chosen group's poses into
 * DashObjPos and DashObjRot and keeps the group in DashObj, which DashPoint and ResetDashObj then
 * act on, so a generator call must come before either.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The methods here have no callers in this code; they are reached by name, so renaming one
/// breaks any animation event or message that calls it.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
    /// <summary>
    /// Local positions and Euler angles of each child of the current dashing group, captured in
    /// child order by DashObjGenerator so ResetDashObj can put each piece back by index.
    /// </summary>
    public List<Vector3> DashObjPos = new List<Vector3>();
    public List<Vector3> DashObjRot = new List<Vector3>();

    public Transform Domino1;
    public Transform Domino2;
    public GameObject Balloon1;
    public GameObject Balloon2;
    public GameObject rainbowParent;
    public GameObject ringParent;
    public Transform Shapes;
    /// <summary>
    /// Group most recently shown by DashObjGenerator; it stays null until the first call, so
    /// DashPoint and ResetDashObj need one to have run.
    /// </summary>
    private Transform DashObj;
    public Transform DashingObjectsParent1;
    public Transform DashingObjectsParent2;
    /// <summary>
    /// Index of the next dashing group to show; one counter serves both dashing parents, so each
    /// generator call advances it whichever parent is used.
    /// </summary>
    private int r;
    public AudioClip SheepSound;
    public AudioClip CowSound;
    public Transform Moving_Sheep;
    public Transform Moving_Cow;
    public Transform Moving_Duck1;
    public Transform Moving_Duck2;
    public Transform Moving_Pig;
    /// <summary>
    /// Set by StopSheep and StopCow; while true, Update lowers the AudioSource volume until it
    /// reaches zero.
    /// </summary>
    public bool dec_Volume;


    void Start()
    {
        // Rewinds this object's default clip to its start.
        GetComponent<Animation>()[GetComponent<Animation>().clip.name].time = 0;

    }
    void Update()
    {

        if (dec_Volume)
        {
            // The fade only advances while the default clip's speed is nonzero, so pausing the
            // animation by setting speed to 0 also pauses the fade.
            if (GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed != 0)
            {
                if (GetComponent<AudioSource>().volume != 0)
                {
                    // Volume drops by 0.2 per second, so a fade from 1 to 0 takes five seconds of
                    // running animation.
                    GetComponent<AudioSource>().volume = Mathf.MoveTowards(GetComponent<AudioSource>().volume, 0, 0.2f * Time.deltaTime);

                }
                else
                {
                    // Once silent, playback stops and volume goes back to 1 so the next PlaySheep
                    // or PlayCow starts at full volume.
                    dec_Volume = false;
                    GetComponent<AudioSource>().Stop();
                    GetComponent<AudioSource>().volume = 1;
                }
            }
        }
    }
    void PlaySheep()
    {
        // Every child of the sheep and first duck groups must carry a PingPongMovement component,
        // since each one is switched on here.
        for (int i = 0; i < Moving_Sheep.childCount; i++)
        {
            Moving_Sheep.GetChild(i).GetComponent<PingPongMovement>().enabled = true;
        }
        for (int i = 0; i < Moving_Duck1.childCount; i++)
        {
            Moving_Duck1.GetChild(i).GetComponent<PingPongMovement>().enabled = true;
        }
        // PlayCow uses this same AudioSource; if dec_Volume is still set from an earlier stop, the
        // fade carries on into this clip.
        GetComponent<AudioSource>().clip = SheepSound;
        GetComponent<AudioSource>().Play();
    }
    void PlayCow()
    {
        for (int i = 0; i < Moving_Cow.childCount; i++)
        {
            Moving_Cow.GetChild(i).GetComponent<PingPongMovement>().enabled = true;
        }
        for (int i = 0; i < Moving_Duck2.childCount; i++)
        {
            Moving_Duck2.GetChild(i).GetComponent<PingPongMovement>().enabled = true;
        }
        for (int i = 0; i < Moving_Pig.childCount; i++)
        {
            Moving_Pig.GetChild(i).GetComponent<PingPongMovement>().enabled = true;
        }
        GetComponent<AudioSource>().clip = CowSound;
        GetComponent<AudioSource>().Play();
    }
    void StopSheep()
    {
        // Only movement is switched off here; the sound keeps playing and is faded out by Update
        // rather than cut off.
        for (int i = 0; i < Moving_Sheep.childCount; i++)
        {
            Moving_Sheep.GetChild(i).GetComponent<PingPongMovement>().enabled = false;
        }
        for (int i = 0; i < Moving_Duck1.childCount; i++)
        {
            Moving_Duck1.GetChild(i).GetComponent<PingPongMovement>().enabled = false;
        }
        dec_Volume = true;
    }
    void StopCow()
    {
        // Same as StopSheep, for the cow, second duck and pig groups.
        for (int i = 0; i < Moving_Cow.childCount; i++)
        {
            Moving_Cow.GetChild(i).GetComponent<PingPongMovement>().enabled = false;
        }
        for (int i = 0; i < Moving_Duck2.childCount; i++)
        {
            Moving_Duck2.GetChild(i).GetComponent<PingPongMovement>().enabled = false;

        }
        for (int i = 0; i < Moving_Pig.childCount; i++)
        {
            Moving_Pig.GetChild(i).GetComponent<PingPongMovement>().enabled = false;

        }
        dec_Volume = true;
    }
    void StartDomino1()
    {
        // Only the first domino's Domino component is enabled here; the rest of the chain gets no
        // call from this class.
        Domino1.GetComponent<AudioSource>().Play();
        Domino1.GetChild(0).GetComponent<Domino>().enabled = true;
    }
    void StartDomino2()
    {
        Domino2.GetComponent<AudioSource>().Play();
        Domino2.GetChild(0).GetComponent<Domino>().enabled = true;
    }
    void ResetDomino1()
    {
        // Puts every domino of the chain back at its local origin with rotation (270, 0, 0) and no
        // motion. The last child is tagged DOMINOLast and the others DOMINO: with five children,
        // child 4 gets DOMINOLast and children 0 to 3 get DOMINO.
        for (int i = 0; i < Domino1.childCount; i++)
        {
            Domino1.GetChild(i).GetComponent<Rigidbody>().velocity = Vector3.zero;
            Domino1.GetChild(i).GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Domino1.GetChild(i).localPosition = Vector3.zero;
            Domino1.GetChild(i).localEulerAngles = new Vector3(270, 0, 0);
            if (i == Domino1.childCount - 1)
                Domino1.GetChild(i).tag = "DOMINOLast";
            else
                Domino1.GetChild(i).tag = "DOMINO";
        }
    }
    void ResetDomino2()
    {
        // Same reset as ResetDomino1, for the second chain.
        for (int i = 0; i < Domino2.childCount; i++)
        {
            Domino2.GetChild(i).GetComponent<Rigidbody>().velocity = Vector3.zero;
            Domino2.GetChild(i).GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Domino2.GetChild(i).localPosition = Vector3.zero;
            Domino2.GetChild(i).localEulerAngles = new Vector3(270, 0, 0);
            if (i == Domino2.childCount - 1)
                Domino2.GetChild(i).tag = "DOMINOLast";
            else
                Domino2.GetChild(i).tag = "DOMINO";
        }
    }
    void Balloon1_Fly()
    {
        // One event launches both balloons by setting their animators' Fly parameter; nothing here
        // sets it back to false.
        Balloon1.GetComponent<Animator>().SetBool("Fly", true);
        Balloon2.GetComponent<Animator>().SetBool("Fly", true);
    }

    void Inscale0()
    {

        // Plays the shape's own sound and passes 3.6 to its GeometricShapes InScale; the seven
        // Inscale methods each use one fixed child index, so Shapes needs at least seven children.
        Shapes.GetChild(0).GetComponent<AudioSource>().Play();
        Shapes.GetChild(0).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(0).gameObject, 3.6f);
    }
    void Inscale1()
    {
        Shapes.GetChild(1).GetComponent<AudioSource>().Play();
        Shapes.GetChild(1).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(1).gameObject, 3.6f);
    }
    void Inscale2()
    {
        Shapes.GetChild(2).GetComponent<AudioSource>().Play();
        Shapes.GetChild(2).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(2).gameObject, 3.6f);
    }
    void Inscale3()
    {
        Shapes.GetChild(3).GetComponent<AudioSource>().Play();
        Shapes.GetChild(3).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(3).gameObject, 3.6f);
    }
    void Inscale4()
    {
        Shapes.GetChild(4).GetComponent<AudioSource>().Play();
        Shapes.GetChild(4).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(4).gameObject, 3.6f);
    }
    void Inscale5()
    {
        Shapes.GetChild(5).GetComponent<AudioSource>().Play();
        Shapes.GetChild(5).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(5).gameObject, 3.6f);
    }
    void Inscale6()
    {
        Shapes.GetChild(6).GetComponent<AudioSource>().Play();
        Shapes.GetChild(6).GetComponent<GeometricShapes>().InScale(Shapes.GetChild(6).gameObject, 3.6f);
    }
    void DecScale()
    {
        // Clears StartScale on every shape, however many there are.
        for (int i = 0; i < Shapes.childCount; i++)
        {
            Shapes.GetChild(i).GetComponent<GeometricShapes>().StartScale = false;
        }

    }
    void RainbowRot1()
    {

        // Each rainbow step replays the parent's single AudioSource, restarting it if it is still
        // playing, then rotates one child chosen by index.
        rainbowParent.GetComponent<AudioSource>().Play();
        rainbowParent.transform.GetChild(0).GetComponent<RotElements>().RotObj(rainbowParent.transform.GetChild(0).gameObject);

    }
    void RainbowRot2()
    {
        rainbowParent.GetComponent<AudioSource>().Play();
        rainbowParent.transform.GetChild(1).GetComponent<RotElements>().RotObj(rainbowParent.transform.GetChild(1).gameObject);

    }
    void RainbowRot3()
    {
        rainbowParent.GetComponent<AudioSource>().Play();
        rainbowParent.transform.GetChild(2).GetComponent<RotElements>().RotObj(rainbowParent.transform.GetChild(2).gameObject);
    }
    void RainbowRot4()
    {
        rainbowParent.GetComponent<AudioSource>().Play();
        rainbowParent.transform.GetChild(3).GetComponent<RotElements>().RotObj(rainbowParent.transform.GetChild(3).gameObject);
    }
    void ResetRainbow()
    {
        // Resets the four rainbow children that RainbowRot1 to RainbowRot4 rotate.
        rainbowParent.transform.GetChild(0).GetComponent<RotElements>().ResetObj(rainbowParent.transform.GetChild(0).gameObject);
        rainbowParent.transform.GetChild(1).GetComponent<RotElements>().ResetObj(rainbowParent.transform.GetChild(1).gameObject);
        rainbowParent.transform.GetChild(2).GetComponent<RotElements>().ResetObj(rainbowParent.transform.GetChild(2).gameObject);
        rainbowParent.transform.GetChild(3).GetComponent<RotElements>().ResetObj(rainbowParent.transform.GetChild(3).gameObject);
    }
    void RingRot1()
    {
        // Ring steps rotate one child each and play no sound; RingRot1 to RingRot10 cover children
        // 0 to 9.
        ringParent.transform.GetChild(0).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(0).gameObject);

    }
    void RingRot2()
    {
        ringParent.transform.GetChild(1).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(1).gameObject);

    }
    void RingRot3()
    {
        ringParent.transform.GetChild(2).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(2).gameObject);
    }
    void RingRot4()
    {
        ringParent.transform.GetChild(3).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(3).gameObject);
    }
    void RingRot5()
    {
        ringParent.transform.GetChild(4).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(4).gameObject);
    }

    void RingRot6()
    {
        ringParent.transform.GetChild(5).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(5).gameObject);
    }
    void RingRot7()
    {
        ringParent.transform.GetChild(6).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(6).gameObject);
    }
    void RingRot8()
    {
        ringParent.transform.GetChild(7).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(7).gameObject);
    }
    void RingRot9()
    {
        ringParent.transform.GetChild(8).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(8).gameObject);
    }
    void RingRot10()
    {
        ringParent.transform.GetChild(9).GetComponent<RotElements>().RotObj(ringParent.transform.GetChild(9).gameObject);
    }
    void ResetRing()
    {

        // Resets children 0 to 10, so ringParent needs at least eleven children, one more than the
        // RingRot methods turn.
        ringParent.transform.GetChild(0).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(0).gameObject);
        ringParent.transform.GetChild(1).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(1).gameObject);
        ringParent.transform.GetChild(2).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(2).gameObject);
        ringParent.transform.GetChild(3).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(3).gameObject);
        ringParent.transform.GetChild(4).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(4).gameObject);
        ringParent.transform.GetChild(5).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(5).gameObject);
        ringParent.transform.GetChild(6).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(6).gameObject);
        ringParent.transform.GetChild(7).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(7).gameObject);
        ringParent.transform.GetChild(8).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(8).gameObject);
        ringParent.transform.GetChild(9).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(9).gameObject);
        ringParent.transform.GetChild(10).GetComponent<RotElements>().ResetObj(ringParent.transform.GetChild(10).gameObject);
    }
    //-------------
    void DashObjGeneratorPoint1()
    {
        // Both entry points share DashObjGenerator and the counter r.
        DashObjGenerator(DashingObjectsParent1);
    }
    void DashObjGeneratorPoint2()
    {
        DashObjGenerator(DashingObjectsParent2);
    }
    void DashObjGenerator(Transform DashingObjects)
    {
        // Earlier snapshots are dropped, so ResetDashObj can only restore the newest group.
        DashObjPos.Clear();
        DashObjRot.Clear();
        // The snapshot is taken before the group is shown, while its pieces still hold their rest
        // poses.
        DashObj = DashingObjects.GetChild(r).transform;
        for (int i = 0; i < DashObj.childCount; i++)
        {
            DashObjPos.Add(DashObj.GetChild(i).localPosition);
            DashObjRot.Add(DashObj.GetChild(i).localEulerAngles);
        }
        DashObj.gameObject.SetActive(true);
        // Cycles r through the parent's children: with three groups, calls pick 0, 1, 2, then 0
        // again.
        if (r < DashingObjects.childCount - 1)
        {
            r++;
        }
        else
        {
            r = 0;
        }


    }
    void ResetDashObj()
    {
        // Relies on DashObjPos and DashObjRot having one entry per child, which holds as long as
        // the group's child count hasn't changed since DashObjGenerator ran.
        for (int i = 0; i < DashObj.childCount; i++)
        {

            DashObj.GetChild(i).GetComponent<Rigidbody>().velocity = Vector3.zero;
            // With the bodies kinematic, physics no longer moves the pieces while they are put
            // back and hidden.
            DashObj.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
            DashObj.GetChild(i).localPosition = DashObjPos[i];
            DashObj.GetChild(i).localEulerAngles = DashObjRot[i];
        }
        DashObj.gameObject.SetActive(false);
    }
    void DashPoint()
    {
        for (int i = 0; i < DashObj.childCount; i++)
        {
            // Pieces stay kinematic until this step, so they rest in place until the blast. Each
            // gets its own explosion force of 300, centred on its own position, with radius 5 and
            // upwards modifier 5.
            DashObj.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            DashObj.GetChild(i).GetComponent<Rigidbody>().AddExplosionForce(300f, DashObj.GetChild(i).position, 5, 5);
        }
    }
    /// <summary>
    /// Empty, so an event that calls it does nothing.
    /// </summary>
    void MoveCloud()
    {

    }
}
