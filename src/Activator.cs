/*
 * On start, deactivates every object in hideOnAwake and then activates every object in
 * showOnAwake, guarded by hasRun so the switch happens only once.
 */
using UnityEngine;

public class Activator : MonoBehaviour
{
	public GameObject[] hideOnAwake;
	public GameObject[] showOnAwake;
	private bool hasRun = false;
	
	private void Start()
	{
		if (!hasRun)
		{
			foreach (GameObject temp in hideOnAwake)
			{
				temp.SetActive(false);
			}
			// Runs after the hide loop, so an object listed in both arrays ends up active.
			foreach (GameObject temp in showOnAwake)
			{
				temp.SetActive(true);
			}
		}
		hasRun = true;
	}
}
