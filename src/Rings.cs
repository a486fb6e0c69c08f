/*
 * Empty behaviour: Start and Update do nothing.
 */
using UnityEngine;

public class Rings : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }
}
