/*
 * During play, checks every frame whether the player's position lies strictly inside a box centred
 * on this object, with inspector-set half extents on each axis. If it does, the player is killed
 * with the SND_UH sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathTrigger : MonoBehaviour
{
	/// <summary>
	/// The box spans localPosition minus halfSize to localPosition plus halfSize on each axis; a
	/// point exactly on a face does not count.
	/// </summary>
	public float halfSizeX;
	public float halfSizeY;
	public float halfSizeZ;

	private Transform playerTransform;
	private PlayerHandler playerHandler;
	
	private void Start()
	{
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
		playerTransform = playerHandler.transform;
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
			playerTransform.position.z > transform.localPosition.z - halfSizeZ && playerTransform.position.z < transform.localPosition.z + halfSizeZ)
		{
			// This fires on every frame the player is inside the box. Kill removes a life and
			// either respawns the player or switches to game over.
			playerHandler.Kill(Constant.SND_UH);
		}
	}
}
