/*
 * Holds the values shared across the game. These are the state codes stored in GameState.state,
 * indexes into the PrefabStore sound and music arrays, and level thresholds that pick music, the
 * outro and the player material. It also holds movement tuning and fixed vectors for camera
 * placement and scripted motion.
 */
using UnityEngine;

public class Constant
{
	public const string VERSION = "v1.8.0";
	public const string CREDIT = "JalviVel © 2024";

	/// <summary>
	/// Sentinel for "none yet": GameState.level starts at it and FredHandler uses it for "no
	/// bouncer hit".
	/// </summary>
	public const int INVALID = -1;
	public const int NOTHING = 0;
	
	public const int STATE_QUIT = 0;
	public const int STATE_MENU = 1;
	public const int STATE_GAME = 2;
	public const int STATE_OUTRO = 3;
	public const int STATE_GAME_OVER = 4;
	public const int STATE_GAME_END = 5;
	public const int STATE_CONTINUE_GAME = 6;
	
	/// <summary>
	/// PlayerHandler.PlaySound uses these as indexes into PrefabStore.sounds, so each value must be
	/// a valid position in that array.
	/// </summary>
	public const int SND_BLIP = 0;
	public const int SND_CLUNK = 1;
	public const int SND_FALL = 2;
	public const int SND_GET_ORB = 3;
	public const int SND_KNOCK = 4;
	public const int SND_NEXT_LEVEL = 5;
	public const int SND_PLOP = 6;
	public const int SND_POP = 7;
	public const int SND_SPLAT = 8;
	public const int SND_TELEPORT = 9;
	public const int SND_UH = 10;
	
	/// <summary>
	/// GameHandler.HandleMusic uses these as indexes into PrefabStore.musics.
	/// </summary>
	public const int MUS_BASE_TO_BASS = 0;
	public const int MUS_BOOM = 1;
	public const int MUS_ROCK_DANCE = 2;
	public const int MUS_OAH = 3;
	
	public const int START_LIVES = 3;
	public const int START_LEVEL = 1;
	/// <summary>
	/// Levels below 5 play MUS_BOOM, levels 5 through OUTRO_LEVEL play MUS_ROCK_DANCE, and later
	/// levels play MUS_OAH.
	/// </summary>
	public const int MUSIC_CHANGE_LEVEL = 5;
	public const int OUTRO_LEVEL = 10;
	/// <summary>
	/// Levels up to this one give the player johnMaterial; higher levels switch to armourMaterial.
	/// </summary>
	public const int MARS_LEVEL = 16;

	/// <summary>
	/// While the player is grounded, this fixed downward speed replaces accumulated gravity.
	/// </summary>
	public const float GROUND_STICKYNESS = -10f;
	public const float GRAVITY_MULTIPLIER = 1f;
	public const float PLAYER_WALK_SPEED = 15f;
	public const float PLAYER_PUSH_POWER = 5f;
	public const float FRED_WALK_SPEED = 10f;
	public const float MIN_MOVEMENT = 0.05f;

	public static readonly Vector3 HEAD_OFFSET = new Vector3(0f, 0.25f, 0f);
	public static readonly Vector3 CAMERA_OFFSET = new Vector3(5f, 30f, -15f);
	/// <summary>
	/// Per-second translation for opened doors and a triggered fall block, which sink 50 units a
	/// second.
	/// </summary>
	public static readonly Vector3 DOOR_ZOOM = new Vector3(0f, -50f, 0f);
	public static readonly Vector3 BED_DESCEND = new Vector3(0f, -5f, 0f);
	public static readonly Vector3 GUN_DESCEND = new Vector3(0f, -4f, 0f);

	public const float MAP_BOUND = 50f;
	/// <summary>
	/// ProgramUtil.ATanFull divides radians by this to get degrees, so pi radians gives 180.
	/// </summary>
	public const float DEG_TO_RAD = 3.1415926536f / 180f;
}
