/*
 * After InScale, eases one shape toward a uniform target scale. Once StartScale is cleared from
 * outside, it eases the shape back to the scale it had at that call. The easing rate scales with
 * the playback speed of TrainSpeedAnimation's clip.
 */
using UnityEngine;

public class GeometricShapes : MonoBehaviour {
	private GameObject ShapeToScale;
	private Vector3 OrigScale;
	private Vector3 NewScale;
	public bool StartScale;
	
	private Vector3 OrigCamPos;
	public Animation TrainSpeedAnimation;
	public void InScale(GameObject Shape,float amtToscale)
	{
		OrigScale = Shape.transform.localScale;
		ShapeToScale = Shape;
		NewScale = new Vector3(amtToscale,amtToscale,amtToscale);
		StartScale = true;
	}
	void Update()
	{
		if(ShapeToScale != null)
		{
			if(StartScale)
			{
				// At clip speed 1 and 60 fps the factor is 5/60, about 0.083, which closes about
				// 8% of the remaining gap each frame.
				ShapeToScale.transform.localScale = Vector3.Lerp(ShapeToScale.transform.localScale,NewScale,TrainSpeedAnimation[TrainSpeedAnimation.clip.name].speed*5f*Time.deltaTime);
			}
			else
			{
				ShapeToScale.transform.localScale = Vector3.Lerp(ShapeToScale.transform.localScale,OrigScale,TrainSpeedAnimation[TrainSpeedAnimation.clip.name].speed*5f*Time.deltaTime);
			}
		}
	}

}
