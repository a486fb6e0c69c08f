/*
 * Zooms the attached camera by changing its field of view with a two-finger pinch, but only while
 * Time.timeScale is exactly 1.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    public float ZoomSpeed = 0.5f;

    public float min, max;

    public Transform Train;

    void Update()
    {
        if (Input.touchCount == 2 && Time.timeScale == 1)
        {
            //touches.
            Touch t0 = Input.GetTouch(0);
            Touch t1 = Input.GetTouch(1);

            Vector2 t0Prev = t0.position - t0.deltaPosition;
            Vector2 t1Prev = t1.position - t1.deltaPosition;

            float prev = (t0Prev - t1Prev).magnitude;
            float touchMag = (t0.position - t1.position).magnitude;

            // Previous spacing minus current spacing: fingers moving from 200 to 240 pixels apart
            // give −40, and with ZoomSpeed 0.5 the field of view drops by 20 degrees before it is
            // clamped to min..max.
            float change = prev - touchMag;
            transform.GetComponent<Camera>().fieldOfView += change * ZoomSpeed;
            transform.GetComponent<Camera>().fieldOfView = Mathf.Clamp(transform.GetComponent<Camera>().fieldOfView, min, max);
        }
    }
}
