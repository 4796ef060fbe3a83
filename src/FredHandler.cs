/*
 * Moves an enemy back and forth along its own forward and right axes, scaled by inputX and inputZ.
 * Each frame of play it moves, then eases its body and head toward the direction of travel. It
 * reverses on entering either bouncer's box and kills the player on overlap. lastBouncer remembers
 * which bouncer caused the last reversal, so lingering inside one box does not flip direction
 * again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FredHandler : MonoBehaviour
{
	public float inputX;
	public float inputZ;
	public Transform head;
	public Transform body;
	public Transform fredBouncer1;
	public Transform fredBouncer2;
	
	/// <summary>
	/// Starts as INVALID so whichever bouncer is reached first always causes a flip.
	/// </summary>
	private int lastBouncer;
	private Vector3 horizontalMovement;
	private Transform playerTransform;
	private PlayerHandler playerHandler;

	private void Start()
	{
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
		playerTransform = playerHandler.transform;
		lastBouncer = Constant.INVALID;
	}
	
	private void Update()
	{
		if (GameState.state == Constant.STATE_GAME)
		{
			HandleMovement();
			HandleCollision();
		}
	}

	private void HandleMovement()
	{
		horizontalMovement.x = 0f;
		horizontalMovement.z = 0f;
		float walkSpeed = Constant.FRED_WALK_SPEED;
			
		// The root transform's axes set the direction while only body and head are rotated. For
		// example, inputZ of 1 gives 10 units a second along forward.
		horizontalMovement += (transform.forward * inputZ * walkSpeed);
		horizontalMovement += (transform.right * inputX * walkSpeed);

		// ATanFull gives the heading in degrees, with 0 along +z and 90 along +x. LerpAngle closes
		// part of the gap each frame: 10 times deltaTime for the body and 5 for the head, so the
		// head lags. With zero input the target is 0, since Atan2(0, 0) is 0.
		body.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(body.localEulerAngles.y, ProgramUtil.ATanFull(horizontalMovement.x, horizontalMovement.z), 10f * Time.deltaTime), 0f);
		head.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(head.localEulerAngles.y, ProgramUtil.ATanFull(horizontalMovement.x, horizontalMovement.z), 5f * Time.deltaTime), 0f);

		Move(horizontalMovement);
	}

	private void HandleCollision()
	{
		// The bouncer box is 1 either side on x and z and 2 on y, around the bouncer's
		// localPosition.
		if (transform.position.x > fredBouncer1.localPosition.x - 1f && transform.position.x < fredBouncer1.localPosition.x + 1f &&
			transform.position.y > fredBouncer1.localPosition.y - 2f && transform.position.y < fredBouncer1.localPosition.y + 2f &&
			transform.position.z > fredBouncer1.localPosition.z - 1f && transform.position.z < fredBouncer1.localPosition.z + 1f)
		{
			// Only a bouncer different from the last one reverses direction, so travel alternates
			// between bouncer 1 and bouncer 2.
			if (lastBouncer != 1)
			{
				inputX = -inputX;
				inputZ = -inputZ;
			}
			lastBouncer = 1;
		}
		if (transform.position.x > fredBouncer2.localPosition.x - 1f && transform.position.x < fredBouncer2.localPosition.x + 1f &&
			transform.position.y > fredBouncer2.localPosition.y - 2f && transform.position.y < fredBouncer2.localPosition.y + 2f &&
			transform.position.z > fredBouncer2.localPosition.z - 1f && transform.position.z < fredBouncer2.localPosition.z + 1f)
		{
			if (lastBouncer != 2)
			{
				inputX = -inputX;
				inputZ = -inputZ;
			}
			lastBouncer = 2;
		}
		
		// Overlapping a cube 1.5 either side of the player on each axis costs the player a life.
		if (transform.position.x > playerTransform.localPosition.x - 1.5f && transform.position.x < playerTransform.localPosition.x + 1.5f &&
			transform.position.y > playerTransform.localPosition.y - 1.5f && transform.position.y < playerTransform.localPosition.y + 1.5f &&
			transform.position.z > playerTransform.localPosition.z - 1.5f && transform.position.z < playerTransform.localPosition.z + 1.5f)
		{
			playerHandler.Kill(Constant.SND_UH);
		}
	}
	
	private void Move(Vector3 translation)
	{
		// The velocity is scaled by frame time and applied straight to the position, with no
		// collision handling.
		transform.position += (translation * Time.deltaTime);
	}
}
