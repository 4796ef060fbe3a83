/*
 * Spins the object about axes at rate degrees per second; rate is shifted once at start by a
 * random amount within plus or minus rateVariance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rotate : MonoBehaviour
{
	public Vector3 axes = new Vector3(0f, 1f, 0f);
	public float rate;
	public float rateVariance;

	private void Start()
	{
		rate += Random.Range(-rateVariance, rateVariance);
	}
	
	private void Update()
	{
		transform.Rotate(axes, rate * Time.deltaTime);
	}
}
