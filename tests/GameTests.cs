// Plays the game through the example's scene and commands, as a user does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly built scene that has already run one frame. All console output
/// is captured, so a test can read the status line printed after each command and count sound
/// lines.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects every status line, "unknown command" line and "play &lt;clip&gt;" line the speakers
	/// print from the constructor on.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Each test is a new start of the program, so the game's statics start over too.
		typeof(GameState).TypeInitializer.Invoke(null, null);
		// Output is redirected before Build and Run so that the first status line is captured as
		// well.
		Console.SetOut(output);
		Program.Build();
		// The empty reader ends the command loop at once, so this only runs the first frame, where
		// Start methods and the Activator run, and prints the starting status.
		Program.Run(new StringReader(""));
	}

	/// <summary>
	/// Runs the lines as typed commands and returns the last printed line. Called with no lines, it
	/// returns the status already shown. TrimEnd drops the final newline so Last is not an empty
	/// string.
	/// </summary>
	private string Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Command(line);
		}
		return output.ToString().TrimEnd().Split('\n').Last();
	}

	private int Count(string line)
	{
		// Counts exact whole lines, so Count("play Knock") is the number of times that clip was
		// started since the constructor.
		return output.ToString().Split('\n').Count(l => l == line);
	}

	private static Transform Find(string name)
	{
		// GameObject.Find skips inactive objects, so with seventeen levels that each have an "Orb"
		// only the shown level's object matches. If none is active, this throws on the null
		// result.
		return GameObject.Find(name).transform;
	}

	private static Vector3 Player
	{
		get { return Find("PlayerHandler").position; }
	}

	/// <summary>
	/// Takes the orb, then walks back and straight up through the sunk doors into the vortex.
	/// </summary>
	private void ClearLevel()
	{
		int level = GameState.level;
		// Each of these is 30 frames. In the test at 882, 25 frames carry the player 7.5 units, so
		// 30 frames go 9 units out, far enough to take the orb at x = 10, and 9 back.
		Do("right 0.6", "left 0.6");
		// A one-word "up" is one frame, so the walk stops in the very frame the level or state
		// changes. The 300-frame (6 s) cap ends a walk that never arrives.
		for (int i = 0; i < 300 && GameState.level == level && GameState.state == Constant.STATE_GAME; i++)
		{
			Program.Command("up");
		}
	}

	private void PlayTo(int level)
	{
		// Reaching level 17 from level 1 takes 16 clears plus one outro wait, which is 17 rounds
		// and fits within the cap of 20.
		for (int i = 0; i < 20 && GameState.level < level; i++)
		{
			if (GameState.state == Constant.STATE_OUTRO)
			{
				// 300 frames, enough for the outro to hand back to play.
				Do("wait 6");
			}
			else
			{
				ClearLevel();
			}
		}
	}

	/// <summary>
	/// Walks up to the row of the death trigger and Fred, then steps one way until a life is lost.
	/// </summary>
	private void Die(string way)
	{
		int lives = GameState.lives;
		// 0.34 s rounds to 17 frames, bringing the player level with the row at z = -20 that holds
		// the death trigger (x = -10) and Fred.
		Do("up 0.34");
		for (int i = 0; i < 100 && GameState.lives == lives; i++)
		{
			Do(way);
		}
	}

	[Fact]
	public void SpaceInTheMenuStartsANewGame()
	{
		Assert.StartsWith("Menu | Space to play", Do());
		Assert.Equal("Game | John | Level 1/17 | 0:00 | Lives: 3 | player (0.00, 0.00, -25.00) johnMaterial", Do("space"));
	}

	[Fact]
	public void ArrowsWalkAndTurnAndAFallOffTheEdgeCostsALife()
	{
		Do("space", "right 0.5");
		Assert.Equal("(7.50, 0.00, -25.00)", Player.ToString());
		Assert.True(Find("Body").localEulerAngles.y > 80f);
		Do("down 0.5");
		Assert.True(Player.y < 0f);
		// 200 frames let the death play out and respawn the player at Spawn (0, 0, -25).
		Assert.EndsWith("Lives: 2 | player (0.00, 0.00, -25.00) johnMaterial", Do("wait 4"));
		Assert.Equal(1, Count("play Splat"));
	}

	[Fact]
	public void TheTimerCountsFromEachNewGame()
	{
		Assert.Contains("| 1:05 |", Do("space", "wait 65"));
		Assert.Contains("| 0:00 |", Do("continue", "play"));
	}

	[Fact]
	public void TheOrbOpensTheDoors()
	{
		Do("space", "right 0.6");
		Assert.Equal(1, Count("play GetOrb"));
		Assert.Null(GameObject.Find("Orb"));
		Do("wait 0.2");
		Assert.True(Find("Door1").position.y < -4f && Find("Door2").position.y < -4f);
		Do("left 0.6", "up 2.5");
		Assert.True(Player.z > 8f);
	}

	[Fact]
	public void AClosedDoorStopsThePlayerAndKnocksOncePerContact()
	{
		Do("space", "up 2");
		// Door1 is 1 unit thick at z = -5, so its box starts at z = -5.5. The point controller
		// refuses any step past that.
		Assert.InRange(Player.z, -6.6f, -5.4f);
		Do("up 1");
		Assert.Equal(1, Count("play Knock"));
		Do("down 0.5", "up 1");
		Assert.Equal(2, Count("play Knock"));
	}

	[Fact]
	public void TheVortexLeadsOnToTheOutroAndTheWinScreen()
	{
		Do("space");
		ClearLevel();
		Assert.Contains("| John | Level 2/17 |", Do());
		PlayTo(10);
		ClearLevel();
		Assert.Equal(Constant.STATE_OUTRO, GameState.state);
		PlayTo(17);
		Assert.Contains("| John Worlds | Level 17/17 |", Do());
		ClearLevel();
		int seconds = GameState.winSeconds;
		Assert.True(seconds > 60);
		// For example, 75 seconds shows as "1:15".
		Assert.StartsWith("GameEnd | You win | " + (seconds / 60) + ":" + (seconds % 60).ToString("00") + " |", Do());
		Assert.StartsWith("Menu |", Do("space"));
	}

	[Fact]
	public void TheOutroShowsTheFigureThenPlayGoesOnAtLevel11()
	{
		Do("space");
		PlayTo(10);
		ClearLevel();
		OutroHandler outro = GameObject.Find("Outro").GetComponent<OutroHandler>();
		Do("wait 1");
		Assert.Equal(outro.cameraPosition.position.ToString(), Find("Camera").position.ToString());
		Assert.Equal(0f, Find("Camera").localEulerAngles.y);
		Assert.True(outro.john.position.y < 42f && outro.gun.position.y < 51f);
		Assert.StartsWith("Game | John Worlds | Level 11/17 |", Do("wait 5"));
		Assert.Equal(1, Count("play Blip"));
		Assert.Equal("(0.00, 42.00, 0.00)", outro.john.position.ToString());
		Assert.Equal("(0.00, 51.00, -0.80)", outro.gun.position.ToString());
	}

	[Fact]
	public void HazardsKillWithUhAndTheFourthDeathEndsTheGame()
	{
		Do("space");
		Die("left");
		Assert.EndsWith("Lives: 2 | player (0.00, 0.00, -25.00) johnMaterial", Do());
		Die("right");
		Assert.Equal(2, Count("play Uh"));
		// Samples Fred every 5 frames for 3 s. The bouncers sit at x = 5 and x = 15.
		float[] fredX = Enumerable.Range(0, 30).Select(i => { Do("wait 0.1"); return Find("Fred").position.x; }).ToArray();
		Assert.InRange(fredX.Min(), 5f, 7f);
		Assert.InRange(fredX.Max(), 13f, 15f);
		Die("left");
		Assert.EndsWith("Lives: 0 | player (0.00, 0.00, -25.00) johnMaterial", Do());
		Die("left");
		Assert.StartsWith("GameOver | Game Over |", Do());
	}

	[Fact]
	public void TheTeleporterMovesThePlayerAndBecomesTheRespawnPoint()
	{
		Do("space", "left 1.5");
		Assert.Equal(1, Count("play Teleport"));
		Assert.Equal(-15f, Player.z);
		Assert.EndsWith("Lives: 2 | player (-10.00, 0.00, -15.00) johnMaterial", Do("wait 4"));
	}

	[Fact]
	public void TheFallingBlockDropsAndANewGamePutsItBack()
	{
		// This heads towards the FallBlockTrigger at (10, 1, -15).
		Do("space", "up 0.67", "right 0.7", "wait 0.1");
		Assert.True(Find("FallBlock").position.y < 19f);
		Do("continue", "play");
		Assert.Equal(20f, Find("FallBlock").position.y);
	}

	[Fact]
	public void WalkingIntoTheCrateSendsItAwaySideways()
	{
		// The controller may step into a box that has a Rigidbody and reports the hit to
		// PlayerHandler, which sets the crate moving.
		Do("space", "down 0.2", "right 0.7", "wait 1");
		Vector3 crate = Find("Crate").position;
		Assert.True(crate.x > 13f);
		Assert.Equal("(0.50, -28.00)", "(" + crate.y.ToString("F2") + ", " + crate.z.ToString("F2") + ")");
	}

	[Fact]
	public void JSwapsToTheKnightAndArmourComesAboveLevel16()
	{
		// "j" marks J as pressed for one frame only, and "play" then starts with the knight model.
		Assert.EndsWith(" knight", Do("j", "play"));
		Assert.EndsWith(" johnMaterial", Do("continue", "j", "play"));
		PlayTo(17);
		Assert.EndsWith(" armourMaterial", Do());
	}

	[Fact]
	public void EachPartHasItsTrackAndATrackThatEndsStartsAgain()
	{
		// 205 frames. The 4 s menu clip ends at 4 s and is started again, giving two plays.
		Do("wait 4.1");
		Assert.Equal(2, Count("play BaseToBass"));
		Do("space");
		Assert.Equal(1, Count("play Boom"));
		PlayTo(5);
		Assert.Equal(1, Count("play RockDance"));
		PlayTo(11);
		Assert.Equal(1, Count("play Oah"));
	}

	[Fact]
	public void TheCameraFollowsThePlayerAtItsOffset()
	{
		Do("space", "up 0.5");
		Transform camera = Find("Camera");
		Assert.Equal((Player + Constant.CAMERA_OFFSET).ToString(), camera.position.ToString());
		Assert.Equal(ProgramUtil.ATanFull(-5f, 15f), camera.localEulerAngles.y, 3);
	}

	[Fact]
	public void SpaceOnGameOverAndContinueGoBackToTheMenu()
	{
		Do("space");
		for (int i = 0; i < 4; i++)
		{
			Do("down 0.5", "wait 4");
		}
		Assert.StartsWith("GameOver |", Do());
		Assert.StartsWith("Menu |", Do("space"));
		Assert.StartsWith("Menu |", Do("play", "continue"));
	}

	[Fact]
	public void EscapeDuringPlayEndsTheGameAndTheExample()
	{
		// Run also runs its own first frame. Quitting stops the loop before "up 1" is read,
		// because hasQuit is tested before each ReadLine.
		Program.Run(new StringReader("space\nescape\nup 1\n"));
		Assert.True(Application.hasQuit);
		Assert.Equal(1, output.ToString().Split('\n').Count(l => l.StartsWith("Quit |")));
	}

	[Fact]
	public void TheSceneSetsItselfUpAndTheVortexAndOrbMove()
	{
		// Checked after the constructor's frame, in which the Activator has hidden every level.
		Assert.All(GameObject.Find("GameHandler").GetComponent<GameHandler>().levels, level => Assert.False(level.activeSelf));
		Assert.NotNull(GameObject.Find("Camera"));
		Do("space");
		Transform vortex = Find("Vortex");
		float yaw = vortex.localEulerAngles.y;
		// A one-word "wait" is one frame, so this samples the orb over 50 frames, which is 1 s.
		float[] orbY = Enumerable.Range(0, 50).Select(i => { Do("wait"); return Find("Orb").position.y; }).ToArray();
		Assert.NotEqual(yaw, vortex.localEulerAngles.y);
		Assert.True(orbY.Min() >= 0.5f && orbY.Max() <= 1.5f && orbY.Max() > orbY.Min());
	}

	[Fact]
	public void ATanFullCoversAllFourQuadrants()
	{
		// One case per quadrant, with results in degrees.
		Assert.Equal(45f, ProgramUtil.ATanFull(1f, 1f), 3);
		Assert.Equal(135f, ProgramUtil.ATanFull(1f, -1f), 3);
		Assert.Equal(-135f, ProgramUtil.ATanFull(-1f, -1f), 3);
		Assert.Equal(-45f, ProgramUtil.ATanFull(-1f, 1f), 3);
	}
}
