/*
 * Moves the object back and forth along axes around its start position. The offset is sin(angle)
 * times extent, with the angle advanced by rate radians per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinPos : MonoBehaviour
{
	public float rate;
	public float extent;
	public Vector3 axes;
	
	private float angle;
	private float speed;
	private Vector3 startPosition;
	
	private void Start()
	{
		// The integer overload returns a whole number from 0 to 359, used as radians, which gives
		// each object a random starting phase.
		angle = Random.Range(0, 360);
		startPosition = transform.localPosition;
	}
	
	private void Update()
	{
		speed = Mathf.Cos(angle) * extent;
		float offset = Mathf.Sin(angle) * extent;
		transform.localPosition = startPosition + new Vector3(axes.x * offset, axes.y * offset, axes.z * offset);
		angle += rate * Time.deltaTime;
	}
}
