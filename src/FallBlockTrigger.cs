/*
 * Drops a linked block once the player steps into this trigger's box, which is sized from the
 * trigger's scale. After triggering, the block moves down at DOOR_ZOOM speed on every frame of
 * play and never stops on its own. GameHandler.SetLevel calls Initialise and then ResetBlock on
 * level load. That returns the block to the position recorded at first initialisation and re-arms
 * the trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallBlockTrigger : MonoBehaviour
{
	public Transform fallBlock;
	
	private bool triggered = false;
	/// <summary>
	/// Ensures startPosition is captured only once, whichever of Start or GameHandler.SetLevel
	/// calls Initialise first. A later capture after a fall would record the dropped position
	/// instead.
	/// </summary>
	private bool hasInitialised = false;
	private float halfSizeX;
	private float halfSizeY;
	private float halfSizeZ;
	private Vector3 startPosition;
	private Transform playerTransform;
	private PlayerHandler playerHandler;
	
	private void Start()
	{
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
		playerTransform = playerHandler.transform;
		halfSizeX = transform.localScale.x / 2f;
		halfSizeY = transform.localScale.y / 2f;
		halfSizeZ = transform.localScale.z / 2f;
		Initialise();
	}

	public void Initialise()
	{
		if (!hasInitialised)
		{
			startPosition = fallBlock.localPosition;
		}
		hasInitialised = true;
	}
	
	private void Update()
	{
		if (GameState.state == Constant.STATE_GAME)
		{
			HandleCollision();
			if (triggered)
			{
				fallBlock.Translate(Constant.DOOR_ZOOM * Time.deltaTime);
			}
		}
	}

	private void HandleCollision()
	{
		if (playerTransform.position.x > transform.localPosition.x - halfSizeX && playerTransform.position.x < transform.localPosition.x + halfSizeX &&
			playerTransform.position.y > transform.localPosition.y - halfSizeY && playerTransform.position.y < transform.localPosition.y + halfSizeY &&
			playerTransform.position.z > transform.localPosition.z - halfSizeZ && playerTransform.position.z < transform.localPosition.z + halfSizeZ)
		{
			// triggered stays true, even after the player leaves, until ResetBlock clears it.
			triggered = true;
		}
	}

	public void ResetBlock()
	{
		fallBlock.localPosition = startPosition;
		triggered = false;
	}
}
