/*
 * While the menu state is active, Space starts a new game through GameHandler.SetState and J
 * toggles GameState.knight. PlayerHandler reads that flag to swap the player model.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour
{
	private GameHandler gameHandler;
	
	private void Start()
	{
		gameHandler = GameObject.Find("GameHandler").GetComponent<GameHandler>();
	}
	
	private void Update()
	{
		if (GameState.state == Constant.STATE_MENU)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				ChoosePlay();
			}
			if (Input.GetKeyDown(KeyCode.J))
			{
				GameState.knight = !GameState.knight;
			}
		}
	}

	public void ChoosePlay()
	{
		gameHandler.SetState(Constant.STATE_GAME);
	}
}
