/*
 * Runs the game's state machine and level flow. SetState writes GameState.state, hides all UI
 * panels and the outro, then enables what the new state needs; starting a game resets time and
 * lives and loads level 1. SetLevel activates one level object and locates its named children with
 * GameObject.Find, which only sees active objects. ClearLevels first deactivates every level, so
 * the lookups land in the current one. Update then checks the player against the orb, vortex and
 * teleporter each frame of play, and HandleMusic changes tracks when the state or level band
 * changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameHandler : MonoBehaviour
{
	public GameObject outro;
	public GameObject menuUi;
	public GameObject gameUi;
	public GameObject gameEndUi;
	public GameObject gameOverUi;
	public GameObject[] levels;
	public Text timer;
	public Text winTimer;
	public Text gameShower;
	public Text levelShower;
	
	/// <summary>
	/// Set when the orb is picked up, which starts the doors sinking; SetLevel clears it.
	/// </summary>
	private bool orbCollected = false;
	private AudioSource musicPlayer;
	private PlayerHandler playerHandler;
	private PrefabStore prefabStore;

	/// <summary>
	/// music is the track index chosen this frame and lastMusic the one from the previous frame; a
	/// difference triggers a track change.
	/// </summary>
	private int music;
	private int lastMusic;
	private Transform orb;
	private Transform vortex;
	private Transform door1;
	private Transform door2;
	private Transform teleporterIn;
	private Transform teleporterOut;
	private Transform fallBlock;
	private Transform playerTransform;
	
	private void Start()
	{
		musicPlayer = GetComponent<AudioSource>();
		playerHandler = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
		playerTransform = playerHandler.transform;
		prefabStore = GameObject.Find("PrefabStore").GetComponent<PrefabStore>();
		// AddSecond runs once a second in every state. GameState.seconds is zeroed when a game
		// starts, and winSeconds snapshots it at the end.
		InvokeRepeating("AddSecond", 1f, 1f);
		SetState(Constant.STATE_MENU);
	}

	private void AddSecond()
	{
		GameState.seconds += 1;
		// For example, 125 seconds gives 2 and 5, shown as 2:05 because seconds below 10 get a
		// leading zero.
		int seconds = GameState.seconds % 60;
		int minutes = GameState.seconds / 60;
		if (seconds < 10)
		{
			timer.text = minutes.ToString() + ":0" + seconds.ToString();
		}
		else
		{
			timer.text = minutes.ToString() + ":" + seconds.ToString();
		}
	}
	
	public void SetState(int state)
	{
		GameState.state = state;

		HideUis();
		outro.SetActive(false);
		switch (GameState.state)
		{
			case Constant.STATE_QUIT:
				Application.Quit();
				break;
			case Constant.STATE_MENU:
				menuUi.SetActive(true);
				break;
			case Constant.STATE_GAME:
				gameUi.SetActive(true);
				// Time and lives are reset only on a new game; STATE_CONTINUE_GAME keeps both.
				GameState.seconds = 0;
				GameState.lives = Constant.START_LIVES;
				timer.text = "0:00";
				playerHandler.gameObject.SetActive(true);
				SetLevel(Constant.START_LEVEL);
				break;
			case Constant.STATE_OUTRO:
				// Every level is hidden, and outroPhase 0 restarts OutroHandler's sequence from
				// its first phase.
				ClearLevels();
				GameState.outroPhase = 0;
				outro.SetActive(true);
				break;
			case Constant.STATE_GAME_OVER:
				gameOverUi.SetActive(true);
				break;
			case Constant.STATE_GAME_END:
				gameEndUi.SetActive(true);
				int seconds = GameState.winSeconds % 60;
				int minutes = GameState.winSeconds / 60;
				if (seconds < 10)
				{
					winTimer.text = minutes.ToString() + ":0" + seconds.ToString();
				}
				else
				{
					winTimer.text = minutes.ToString() + ":" + seconds.ToString();
				}
				break;
			case Constant.STATE_CONTINUE_GAME:
				gameUi.SetActive(true);
				playerHandler.gameObject.SetActive(true);
				// Resumes at the level after the one that triggered the outro, keeping the lives
				// and time of the run.
				SetLevel(GameState.level + 1);
				// STATE_CONTINUE_GAME only lasts for this call: the level is loaded while the
				// state is 6, then the state becomes STATE_GAME, so frame updates never see 6.
				GameState.state = Constant.STATE_GAME;
				break;
		}
	}

	private void HideUis()
	{
		menuUi.SetActive(false);
		gameUi.SetActive(false);
		gameOverUi.SetActive(false);
		gameEndUi.SetActive(false);
	}

	private void SetLevel(int level)
	{
		// The title text changes for levels past OUTRO_LEVEL.
		gameShower.text = (level <= Constant.OUTRO_LEVEL) ? "John" : "John Worlds";
		// Shows the level number against the number of level objects, for example "Level 3/"
		// followed by levels.Length.
		levelShower.text = "Level " + level.ToString() + "/" + levels.Length.ToString();

		// Reactivates the previous level's orb before that level is hidden. A collected orb is
		// inactive, and Find could not locate it when the level is loaded again.
		if (orb != null)
		{
			orb.gameObject.SetActive(true);
		}
		orbCollected = false;
		// Door2 and the teleporters are optional per level, so the references are cleared to avoid
		// keeping ones from the previous level.
		door2 = null;
		teleporterIn = null;

		GameState.level = level;
		ClearLevels();
		// Level numbers are 1-based and the array is 0-based, so level 1 activates levels[0].
		levels[GameState.level - 1].SetActive(true);
		// Spawn also stores this position as the respawn point that Kill uses.
		playerHandler.Spawn(GameObject.Find("Spawn").transform.localPosition);
		orb = GameObject.Find("Orb").transform;
		door1 = GameObject.Find("Door1").transform;
		// Doors are moved back to their start markers because an opened door was translated away
		// during the previous play.
		door1.localPosition = GameObject.Find("Door1Start").transform.localPosition;
		GameObject temp = GameObject.Find("Door2");
		if (temp != null)
		{
			door2 = temp.transform;
			door2.localPosition = GameObject.Find("Door2Start").transform.localPosition;
		}
		vortex = GameObject.Find("Vortex").transform;
		temp = GameObject.Find("TeleporterIn");
		if (temp != null)
		{
			teleporterIn = temp.transform;
			teleporterOut = GameObject.Find("TeleporterOut").transform;
		}
		temp = GameObject.Find("FallBlockTrigger");
		if (temp != null)
		{
			// Initialise comes first because the trigger's Start may not have run yet when its
			// level is first activated. This records the start position before ResetBlock uses it.
			FallBlockTrigger fallTrigger = temp.GetComponent<FallBlockTrigger>();
			fallTrigger.Initialise();
			fallTrigger.ResetBlock();
		}
	}

	private void ClearLevels()
	{
		foreach (GameObject temp in levels)
		{
			temp.SetActive(false);
		}
	}

	private void Update()
	{
		switch (GameState.state)
		{
			case Constant.STATE_GAME:
				// Checked only while the orb is active; deactivating it on pickup makes the sound
				// play once.
				if (orb.gameObject.activeInHierarchy)
				{
					if (playerTransform.position.x > orb.localPosition.x - 1.5f && playerTransform.position.x < orb.localPosition.x + 1.5f &&
						playerTransform.position.y > orb.localPosition.y - 2f && playerTransform.position.y < orb.localPosition.y + 2f &&
						playerTransform.position.z > orb.localPosition.z - 1.5f && playerTransform.position.z < orb.localPosition.z + 1.5f)
					{
						playerHandler.PlaySound(Constant.SND_GET_ORB);
						orb.gameObject.SetActive(false);
						orbCollected = true;
					}
				}

				// Vortex box: 2 either side on x and z and 5 on y. At OUTRO_LEVEL the outro plays;
				// otherwise the next level loads while one remains. After the last level, the
				// elapsed time is stored and the game ends.
				if (playerTransform.position.x > vortex.localPosition.x - 2f && playerTransform.position.x < vortex.localPosition.x + 2f &&
					playerTransform.position.y > vortex.localPosition.y - 5f && playerTransform.position.y < vortex.localPosition.y + 5f &&
					playerTransform.position.z > vortex.localPosition.z - 2f && playerTransform.position.z < vortex.localPosition.z + 2f)
				{
					playerHandler.PlaySound(Constant.SND_NEXT_LEVEL);
					if (GameState.level == Constant.OUTRO_LEVEL)
					{
						SetState(Constant.STATE_OUTRO);
					}
					else if (GameState.level < levels.Length)
					{
						SetLevel(GameState.level + 1);
					}
					else
					{
						GameState.winSeconds = GameState.seconds;
						SetState(Constant.STATE_GAME_END);
					}
				}

				if (orbCollected)
				{
					// Once the orb is taken, the doors sink 50 units a second on every following
					// frame of the level, with no stopping point.
					door1.Translate(Constant.DOOR_ZOOM * Time.deltaTime);
					if (door2 != null)
					{
						door2.Translate(Constant.DOOR_ZOOM * Time.deltaTime);
					}
				}

				// teleporterOut is only read when teleporterIn was found for this level.
				if (teleporterIn != null && teleporterIn.gameObject.activeInHierarchy)
				{
					if (playerTransform.position.x > teleporterIn.localPosition.x - 1.5f && playerTransform.position.x < teleporterIn.localPosition.x + 1.5f &&
						playerTransform.position.y > teleporterIn.localPosition.y - 2f && playerTransform.position.y < teleporterIn.localPosition.y + 2f &&
						playerTransform.position.z > teleporterIn.localPosition.z - 1.5f && playerTransform.position.z < teleporterIn.localPosition.z + 1.5f)
					{
						playerHandler.PlaySound(Constant.SND_TELEPORT);
						// Spawn also moves the respawn point, so a later death returns the player
						// to the teleporter exit rather than the level's Spawn.
						playerHandler.Spawn(teleporterOut.localPosition);
					}
				}
				
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					SetState(Constant.STATE_QUIT);
				}
				break;
			case Constant.STATE_GAME_OVER:
				if (Input.GetKeyDown(KeyCode.Space))
				{
					SetState(Constant.STATE_MENU);
				}
				break;
			case Constant.STATE_GAME_END:
				if (Input.GetKeyDown(KeyCode.Space))
				{
					SetState(Constant.STATE_MENU);
				}
				break;
		}
		// Runs every frame in every state, after any state change made above.
		HandleMusic();
	}

	private void HandleMusic()
	{
		// States other than menu and game leave music unchanged, so the previous track carries on.
		switch (GameState.state)
		{
			case Constant.STATE_MENU:
				music = Constant.MUS_BASE_TO_BASS;
				break;
			case Constant.STATE_GAME:
				if (GameState.level < Constant.MUSIC_CHANGE_LEVEL)
				{
					music = Constant.MUS_BOOM;
				}
				else if (GameState.level <= Constant.OUTRO_LEVEL)
				{
					music = Constant.MUS_ROCK_DANCE;
				}
				else
				{
					music = Constant.MUS_OAH;
				}
				break;
		}

		// PlayOneShot does not loop. When a clip ends, isPlaying turns false and the same track is
		// started again; a change of track while playing stops the old clip first.
		if (musicPlayer.isPlaying)
		{
			if (music != lastMusic)
			{
				musicPlayer.Stop();
				musicPlayer.PlayOneShot(prefabStore.musics[music]);
			}
		}
		else
		{
			musicPlayer.PlayOneShot(prefabStore.musics[music]);
		}
		lastMusic = music;
	}

	public void ChooseContinue()
	{
		SetState(Constant.STATE_MENU);
	}
}
