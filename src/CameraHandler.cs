/*
 * During play, each frame puts the camera at CAMERA_OFFSET from the followed transform and turns
 * it to face that transform.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class CameraHandler : MonoBehaviour
{
	public Transform follow;
	
	private void Update()
	{
		if (GameState.state == Constant.STATE_GAME)
		{
			transform.position = follow.position + Constant.CAMERA_OFFSET;
			transform.LookAt(follow);
		}
	}
}
