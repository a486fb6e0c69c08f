/*
 * Places random character prefabs at fixed passenger spots, switching between two pairs of spots
 * on successive Spawn calls. It skips any spot whose tag is already in the scene, and it does
 * nothing when all four tags are present. Each new object gets the tag and walk component for its
 * spot, and the raycast click checks in those components look for that tag.
 */
using UnityEngine;

public class SpawnPassenger : MonoBehaviour
{
    public GameObject[] Characters;
    /// <summary>
    /// Static, so it counts Spawn calls across every instance; it is incremented before the early
    /// return.
    /// </summary>
    static int r;
    /// <summary>
    /// Static, so the alternation is shared by every SpawnPassenger instance and keeps its value
    /// when a scene reloads.
    /// </summary>
    static bool firstround = true;
    Vector3 Pass1Pos, Pass2Pos, Pass3Pos, Pass4Pos, Pass1Rot, Pass2Rot, Pass3Rot, Pass4Rot;
    // Start is called before the first frame update
    void Start()
    {
        // The four spots, with y fixed at 16, paired with yaw-only rotations below.
        Pass1Pos = new Vector3(1893.7f, 16f, 559.9f);
        Pass2Pos = new Vector3(1918, 16, 558.5f);
        Pass3Pos = new Vector3(509.8f, 16, 959.1f);
        Pass4Pos = new Vector3(512.35f, 16, 930.21f);
        Pass1Rot = new Vector3(0, 35.6f, 0);
        Pass2Rot = new Vector3(0, -35f, 0);
        Pass3Rot = new Vector3(0, 111f, 0);
        Pass4Rot = new Vector3(0, 58f, 0);
    }


    void Spawn()
    {
        System.GC.Collect();
        r++;
        // Returns without flipping firstround when every tag is present.
        if (GameObject.FindGameObjectWithTag("Passenger1") != null &&
            GameObject.FindGameObjectWithTag("Passenger2") != null &&
            GameObject.FindGameObjectWithTag("Passenger3") != null &&
            GameObject.FindGameObjectWithTag("Passenger4") != null)
        {
            return;
        }
        if (firstround)
        {
            if (GameObject.FindGameObjectWithTag("Passenger1") == null)
            {
                // With int arguments Random.Range excludes the upper bound, so any index from 0 to
                // Length−1 can be chosen; with an empty array Range returns 0 and the indexing
                // throws.
                GameObject passenger = Instantiate(Characters[Random.Range(0, Characters.Length)], Pass1Pos, Quaternion.Euler(Pass1Rot));
                passenger.tag = "Passenger1";
                passenger.AddComponent<passengerwalk>();
            }
            if (GameObject.FindGameObjectWithTag("Passenger3") == null)
            {
                GameObject passenger = Instantiate(Characters[Random.Range(0, Characters.Length)], Pass3Pos, Quaternion.Euler(Pass3Rot));
                passenger.tag = "Passenger3";
                passenger.AddComponent<Passenger3>();
            }
            // Flips even when neither spot was empty, so the next call that gets past the early
            // return serves the other pair.
            firstround = false;
        }

        else if (!firstround)
        {
            if (GameObject.FindGameObjectWithTag("Passenger2") == null)
            {
                GameObject passenger = Instantiate(Characters[Random.Range(0, Characters.Length)], Pass2Pos, Quaternion.Euler(Pass2Rot));
                passenger.tag = "Passenger2";
                passenger.AddComponent<Passenger2>();
            }
            if (GameObject.FindGameObjectWithTag("Passenger4") == null)
            {
                GameObject passenger = Instantiate(Characters[Random.Range(0, Characters.Length)], Pass4Pos, Quaternion.Euler(Pass4Rot));
                passenger.tag = "Passenger4";
                passenger.AddComponent<Passenger4>();
            }
            firstround = true;
        }
    }
}
