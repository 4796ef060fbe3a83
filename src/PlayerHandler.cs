/*
 * Controls the player. Each frame of play it reads the Horizontal and Vertical axes and moves a
 * CharacterController with walking plus gravity. It turns the body, head and knight model toward
 * the travel direction and swaps the material or model when the level or knight flag changes. Kill
 * costs a life and either respawns at the stored spawn point or ends the game. Spawn is called by
 * GameHandler on level load and teleport; it relocates the controller and stores that spawn point.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHandler : MonoBehaviour
{
	public MeshRenderer bodyRenderer;
	public Material johnMaterial;
	public Material armourMaterial;
	public Transform head;
	public Transform body;
	public Transform knight;
	public Text livesCounter;
	
	private bool lastKnight = false;
	/// <summary>
	/// The last applied level and knight values, so the material and model swaps run only when a
	/// value changes.
	/// </summary>
	private int lastLevel;
	private float keyboardMoveX;
	private float keyboardMoveY;
	private Vector3 horizontalMovement;
	private Vector3 verticalMovement;
	private Vector3 inputVector;
	private Vector3 spawnPoint;
	private CharacterController controller;
	private AudioSource sounder;
	
	private PrefabStore prefabStore;
	private GameHandler gameHandler;

	private void Start()
	{
		controller = GetComponent<CharacterController>();
		sounder = GetComponent<AudioSource>();
		gameHandler = GameObject.Find("GameHandler").GetComponent<GameHandler>();
		prefabStore = GameObject.Find("PrefabStore").GetComponent<PrefabStore>();
	}
	
	private void Update()
	{
		if (GameState.state == Constant.STATE_GAME)
		{
			GrabInput();
			HandleMovement();
			if (GameState.level != lastLevel)
			{
				// Levels up to MARS_LEVEL use johnMaterial; higher levels use armourMaterial.
				if (GameState.level <= Constant.MARS_LEVEL)
				{
					bodyRenderer.material = johnMaterial;
				}
				else
				{
					bodyRenderer.material = armourMaterial;
				}
			}
			lastLevel = GameState.level;
			if (GameState.knight != lastKnight)
			{
				if (GameState.knight)
				{
					body.gameObject.SetActive(false);
					head.gameObject.SetActive(false);
					knight.gameObject.SetActive(true);
				}
				else
				{
					body.gameObject.SetActive(true);
					head.gameObject.SetActive(true);
					knight.gameObject.SetActive(false);
				}
				lastKnight = GameState.knight;
			}
		}
	}

	private void GrabInput()
	{
		keyboardMoveX = Input.GetAxis("Horizontal");
		keyboardMoveY = Input.GetAxis("Vertical");
	}
	
	private void HandleMovement()
	{
		horizontalMovement.x = 0f;
		horizontalMovement.z = 0f;
		float walkSpeed = Constant.PLAYER_WALK_SPEED;
			
		// The two axes go into x and y, with z left at 0, and normalising gives every nonzero
		// input full speed. For example (1, 1) becomes about (0.707, 0.707), so diagonals move at
		// 15 like straight lines.
		inputVector.x = keyboardMoveX;
		inputVector.y = keyboardMoveY;
		inputVector = Vector3.Normalize(inputVector);

		horizontalMovement += (transform.forward * inputVector.y * walkSpeed);
		horizontalMovement += (transform.right * inputVector.x * walkSpeed);

		// Turning only happens above MIN_MOVEMENT, so an idle player keeps its heading instead of
		// easing toward heading 0.
		if ((Mathf.Sqrt((horizontalMovement.x * horizontalMovement.x) + (horizontalMovement.z * horizontalMovement.z))) > Constant.MIN_MOVEMENT)
		{
			body.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(body.localEulerAngles.y, ProgramUtil.ATanFull(horizontalMovement.x, horizontalMovement.z), 10f * Time.deltaTime), 0f);
			head.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(head.localEulerAngles.y, ProgramUtil.ATanFull(horizontalMovement.x, horizontalMovement.z), 3f * Time.deltaTime), 0f);
			// The knight model's target is the travel heading plus 180 degrees.
			knight.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(knight.localEulerAngles.y, 180 + ProgramUtil.ATanFull(horizontalMovement.x, horizontalMovement.z), 10f * Time.deltaTime), 0f);
		}
		
		if (controller.isGrounded) 
		{
			// A fixed downward push while grounded keeps the controller in contact, so isGrounded
			// stays true on the next move.
			verticalMovement.y = Constant.GROUND_STICKYNESS;
		} 
		else 
		{
			// Airborne fall speed builds up each frame until the player lands or Spawn clears it.
			verticalMovement += (Physics.gravity * Constant.GRAVITY_MULTIPLIER * Time.deltaTime);
		}

		Move(horizontalMovement + verticalMovement);

		// Falling below y -50 costs a life with the splat sound.
		if (transform.position.y < - Constant.MAP_BOUND)
		{
			Kill(Constant.SND_SPLAT);
		}
	}

	public void Kill(int sound)
	{
		PlaySound(sound);
		GameState.lives--;
		// Lives start at 3, so deaths leave 2, 1 and 0 with respawns, and the fourth death makes
		// it -1 and ends the game.
		if (GameState.lives >= 0)
		{
			Spawn(spawnPoint);
		}
		else
		{
			gameHandler.SetState(Constant.STATE_GAME_OVER);
		}
	}
	
	private void Move(Vector3 translation)
	{
		controller.Move(translation * Time.deltaTime);
	}
	
	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
        Rigidbody body = hit.collider.attachedRigidbody;

        // Skips hits with no rigidbody, kinematic bodies, and hits while moving mostly downward (y
        // below -0.3), such as landing on top.
        if (body == null || body.isKinematic || hit.moveDirection.y < -0.3) return;

        // The body's velocity is set from the horizontal part of the hit direction times 5;
        // vertical speed is zeroed.
        body.velocity = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z) * Constant.PLAYER_PUSH_POWER;
    }

	public void Spawn(Vector3 position)
	{
		// The controller is disabled while relocating, since an enabled CharacterController can
		// override a direct position change.
		controller.enabled = false;
		controller.transform.position = position;
		spawnPoint = position;
		transform.position = spawnPoint;
		// Clearing both vectors stops walking and fall speed from carrying over into the new
		// position.
		horizontalMovement = Vector3.zero;
		verticalMovement = Vector3.zero;
		// The lives label updates here, which covers each level load and each death that still has
		// a life left.
		livesCounter.text = "Lives: " + GameState.lives.ToString();
		controller.enabled = true;
	}

	public void PlaySound(int soundId)
	{
		sounder.PlayOneShot(prefabStore.sounds[soundId]);
	}
}
