/*
 * Each frame sets Mat's color between color0 and color1, sweeping back and forth over duration
 * seconds each way.
 */
using UnityEngine;

public class ColorAnimatedToy : MonoBehaviour
{
    public Material Mat;

    public float duration = 1.0F;
    public Color color0 = Color.yellow;
    public Color color1 = Color.green;

    // Update is called once per frame
    void Update()
    {
        float lerp = Mathf.PingPong(Time.time, duration) / duration;
        Mat.color = Color.Lerp(color0, color1, lerp);
    }
}
