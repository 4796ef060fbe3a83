/*
 * Plays a knock sound when the player enters a box around this door. The box is half the object's
 * scale on x and y and a fixed 1.6 either side on z. touchingLock holds whether the player was
 * inside on the previous frame, so the sound plays once on entry rather than every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorHandler : MonoBehaviour
{
	private bool touchingLock = false;
	private float halfSizeX;
	private float halfSizeY;
	private Transform playerTransform;
	private PlayerHandler playerHandler;
	
	private void Start()
	{
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
		playerTransform = playerHandler.transform;
		// The half sizes are read from localScale once at Start, so scaling the door later does
		// not change the box.
		halfSizeX = transform.localScale.x / 2f;
		halfSizeY = transform.localScale.y / 2f;
	}

	private void Update()
	{
		if (GameState.state == Constant.STATE_GAME)
		{
			HandleCollision();
		}
	}

	private void HandleCollision()
	{
		if (playerTransform.position.x > transform.localPosition.x - halfSizeX && playerTransform.position.x < transform.localPosition.x + halfSizeX &&
			playerTransform.position.y > transform.localPosition.y - halfSizeY && playerTransform.position.y < transform.localPosition.y + halfSizeY &&
			playerTransform.position.z > transform.localPosition.z - 1.6f && playerTransform.position.z < transform.localPosition.z + 1.6f)
		{
			// This is only true on the frame of entry; staying inside keeps touchingLock true, and
			// leaving clears it so the next entry knocks again.
			if (!touchingLock)
			{
				playerHandler.PlaySound(Constant.SND_KNOCK);
			}
			touchingLock = true;
		}
		else
		{
			touchingLock = false;
		}
	}
}
