/*
 * Static fields shared by every handler: the current state code, level, lives, the play timer and
 * its final value, the outro phase, and flags such as the knight toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameState
{
	public static int state = Constant.STATE_GAME; // 0 Quit, 1 Menu, 2 Game, 3 Outro, 4 GameOver, 5 GameEnd

	public static bool flash = false;
	public static bool keyLock = false;
	public static bool debug = false;
	public static bool knight = false;

	public static int lives = Constant.START_LIVES;
	public static int seconds = 0;
	public static int winSeconds = 0;
	/// <summary>
	/// Stays INVALID until GameHandler.SetLevel loads the first level.
	/// </summary>
	public static int level = Constant.INVALID;
	public static int outroPhase = 0;
}
