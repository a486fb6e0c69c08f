/*
 * Moves one of four camera objects toward a fixed pose chosen by rotvalue: each frame Update steps
 * that camera toward its position at 25 units per second and its rotation at 25 degrees per
 * second. RotPoint maps StopTrain.slowpoint values 1 to 4 to a rotwait coroutine that sets
 * rotvalue after a one-second delay. Other slowpoint values leave rotvalue unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rotcam : MonoBehaviour
{
    public GameObject cam2stop1;
    public GameObject cam2stop2;
    public GameObject cam2stop3;
    public GameObject cam2stop4;
    /// <summary>
    /// Any value outside 1 to 4, including the default 0, leaves every camera where it is.
    /// </summary>
    public int rotvalue;
    // Update is called once per frame
    void Update()
    {
        
        if(rotvalue == 1)
        {
            LerpingRotation(new Vector3(836.78f, 74.2f, 1375), new Vector3(38, 88, 0), cam2stop1);
        }
        else if (rotvalue == 2)
        {
            LerpingRotation(new Vector3(1911.7f, 36.3f, 515.7f), new Vector3(0, 0, 0), cam2stop2);
        }
        else if (rotvalue == 3)
        {
            LerpingRotation(new Vector3(2073, 70, 595), new Vector3(47f, -90, 0), cam2stop3);
        }
        else if (rotvalue == 4)
        {
            LerpingRotation(new Vector3(470.6f, 35.0f, 946), new Vector3(3, 90, 0), cam2stop4);
        }
    }

    void LerpingRotation(Vector3 pos, Vector3 rot, GameObject cam2)
    {
        // Position and rotation move at independent rates, so a camera 50 units away arrives in 2
        // s while a 90 degree turn takes 3.6 s.
        cam2.transform.position = Vector3.MoveTowards(cam2.transform.position, pos, 25 * Time.deltaTime);
        cam2.transform.rotation = Quaternion.RotateTowards(cam2.transform.rotation, Quaternion.Euler(rot), 25 * Time.deltaTime);
    }
    void RotPoint()
    {
        switch (transform.GetComponent<StopTrain>().slowpoint)
        {
            case 1:
                StartCoroutine(rotwait(1, 1f));
                break;
            case 2:
                StartCoroutine(rotwait(2, 1f));
                break;
            case 3:
                StartCoroutine(rotwait(3, 1f));
                break;
            case 4:
                StartCoroutine(rotwait(4, 1f));
                break;
         }
    }
    /// <summary>
    /// The delay uses scaled time; calling RotPoint again within the second starts another
    /// coroutine, and the last one to finish sets rotvalue.
    /// </summary>
    IEnumerator rotwait(int rot, float t)
    {
        yield return new WaitForSeconds(t);
        rotvalue = rot;
    }
}
