/*
 * Plays a scripted sequence driven by GameState.outroPhase. In phase 0 the camera is pinned to a
 * marker looking at john while john and the gun sink. Phase 1 lowers only the gun. Once the gun
 * drops below a set height, the game continues at the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OutroHandler : MonoBehaviour
{
	public Transform gameCamera;
	public Transform cameraPosition;
	public Transform john;
	public Transform gun;
	
	private GameHandler gameHandler;
	private PlayerHandler playerHandler;
	
	private void Start()
	{
		gameHandler = GameObject.Find("GameHandler").GetComponent<GameHandler>();
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
	}

	private void Update()
	{
		switch (GameState.outroPhase)
		{
			case 0:
				gameCamera.position = cameraPosition.position;
				gameCamera.LookAt(john);
				john.Translate(Constant.BED_DESCEND * Time.deltaTime);
				gun.Translate(Constant.GUN_DESCEND * Time.deltaTime);
				// When john drops below y 28, phase 0 ends and john stops moving.
				if (john.position.y < 28f)
				{
					GameState.outroPhase++;
				}
				break;
			case 1:
				gun.Translate(Constant.GUN_DESCEND * Time.deltaTime);
				if (gun.position.y < 28.5)
				{
					playerHandler.PlaySound(Constant.SND_BLIP);
					// Moving to phase 2, which has no case, stops the sequence. The next
					// SetState(STATE_OUTRO) resets the phase to 0.
					GameState.outroPhase++;
					gameHandler.SetState(Constant.STATE_CONTINUE_GAME);
					// john and the gun go back to their starting heights so a later outro plays
					// from the top again.
					john.position = new Vector3(0f, 42f, 0f);
					gun.position = new Vector3(0f, 51f, -0.8f);
				}
				break;
		}
	}
}
