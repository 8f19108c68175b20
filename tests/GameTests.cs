/*
 * Drives the game's scenes end to end. Load opens a scene, Press and Release hold and let go of
 * Jump, and Wait advances game time. Find and FindAll then inspect whatever objects are live under
 * Engine.roots. Game and Boat set up a round with chosen boats, and Shoot times a press to land in
 * one colour's band on the bar. Tests that need an empty leaderboard delete the scores file first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// Each job through the scenes that play/ builds, with the start's own commands. The stand-in's
// state is shared, so the tests stay in one class and run one after another.

public class GameTests
{
	/// <summary>
	/// One step of Wait, a thirtieth of a second.
	/// </summary>
	const float frame = 1f / 30;

	static string scores => Path.Combine (Application.persistentDataPath, "scores.txt");

	/// <summary>
	/// Registers the scenes once, before any test can Load one.
	/// </summary>
	static GameTests ()
	{
		Scenes.Register ();
	}

	[Fact]
	public void MenuShortPressMovesOnAndHoldOpensTheScene ()
	{
		Load ("menu");
		var menu = Find<menuBarScript> ();
		Press ();
		Release ();
		Assert.Equal (1, menu.position);
		// After one short press, only the second of the four buttons is active.
		Assert.Equal (new [] { false, true, false, false }, menu.buttons.Select (b => b.activeSelf));
		Press ();
		Wait (1.2f);
		Assert.NotNull (Find<leaderBoardScript> ());
		Release ();
	}

	[Fact]
	public void BarRightColourPopsTheBoatsThatNeedItAndWrongLocks ()
	{
		var master = Game ();
		var needs = Boat (master, 2, 4);
		var other = Boat (master, 3, 2);
		var bar = Find<barScript> ();
		Shoot (bar, 2);
		Assert.Equal (1, needs.actualHit);
		Assert.Equal (0, other.actualHit);
		// Exactly one fading object remains, named after the colour that popped.
		Assert.Equal ("color2", Assert.Single (FindAll<fadeAndDieScript> ()).gameObject.name);
		Assert.False (bar.blocked);
		Wait (frame);
		Assert.Equal ("color2", Find<musicPlayerScript> ().audioSource.clip.name);
		Shoot (bar, 5);
		// A wrong colour blocks the bar. It is still blocked 0.9 s later and free by 1.1 s.
		Assert.True (bar.blocked);
		Wait (0.9f);
		Assert.True (bar.blocked);
		Wait (0.2f);
		Assert.False (bar.blocked);
	}

	[Fact]
	public void BoatsPopInOrderSinkOnTheLastAndPassingBoatsScoreNothing ()
	{
		var master = Game ();
		var first = Boat (master, 0, 1);
		var second = Boat (master, 1, 2);
		var bar = Find<barScript> ();
		// The second boat needs 1 before 2, so this shot pops nothing.
		Shoot (bar, 2);
		Assert.Equal (0, second.actualHit);
		Shoot (bar, 0);
		// This shot pops the first boat's last colour, which sinks it. It also pops the second
		// boat's first colour and scores the single point.
		Shoot (bar, 1);
		Assert.True (first.isDying);
		Assert.Equal (1, second.actualHit);
		Assert.Equal ("Pontos: 1", master.scoreText.text);
		// Twelve seconds lets the second boat pass the screen, which sinks it without a point.
		Wait (12);
		Assert.True (second.isDying);
		Assert.Equal ("Pontos: 1", master.scoreText.text);
	}

	[Fact]
	public void DyingBoatFadesAndIsDestroyedAfterItsDelay ()
	{
		var boat = Boat (Game (), 0, 1);
		boat.die (false);
		Wait (0.5f);
		Assert.InRange (((SpriteRenderer)boat.gameObject.GetComponent (typeof(SpriteRenderer))).color.a, 0.3f, 0.7f);
		Assert.Contains (boat.gameObject, Engine.roots);
		Wait (0.6f);
		Assert.DoesNotContain (boat.gameObject, Engine.roots);
	}

	[Fact]
	public void RoundEndSavesTheScoreClearsTheBoardAndAPressReturns ()
	{
		File.Delete (scores);
		Load ("game");
		Wait (frame);
		var master = Find<gameMasterScript> ();
		master.addScore ();
		// The round ends between 60.5 and 61.5 seconds after start. Until then, boats stay and the
		// end text is empty.
		Wait (59.5f);
		Assert.NotEmpty (FindAll<fisherScript> ());
		Assert.Equal ("", master.endGameText.text);
		Wait (1);
		Assert.Equal (new [] { "1" }, File.ReadAllLines (scores));
		Assert.Null (Find<barScript> ());
		Assert.DoesNotContain (FindAll<fisherScript> (), boat => !boat.isDying);
		Assert.Contains ("afundar 1 barcos", master.endGameText.text);
		Press ();
		Release ();
		Assert.NotNull (Find<menuBarScript> ());
	}

	[Fact]
	public void QueuedSoundsPlayOneAfterAnother ()
	{
		Game ();
		var music = Find<musicPlayerScript> ();
		music.playSound (4);
		music.playSound (1);
		Wait (frame);
		Assert.Equal ("color4", music.audioSource.clip.name);
		Wait (0.4f);
		Assert.Equal ("color4", music.audioSource.clip.name);
		Wait (0.2f);
		Assert.Equal ("color1", music.audioSource.clip.name);
	}

	[Fact]
	public void LeaderBoardShowsSavedScoresBestFirstInTenLines ()
	{
		File.Delete (scores);
		SaveScore.Load ();
		SaveScore.AddScore (new Score (4));
		SaveScore.AddScore (new Score (9));
		SaveScore.Save ();
		SaveScore.AddScore (new Score (100));
		Load ("leaderboard");
		Wait (frame);
		// The score added after Save is absent from the board. Unfilled places show "-".
		Assert.Equal ("1. 9\n2. 4\n3. 0\n4. -\n5. -\n6. -\n7. -\n8. -\n9. -\n10. -\n", Find<leaderBoardScript> ().text.text);
	}

	[Fact]
	public void ReturnIgnoresTheFirstPressAndLeavesOnTheSecond ()
	{
		Load ("credits");
		Press ();
		Release ();
		Assert.NotNull (Find<returnScript> ());
		Press ();
		Release ();
		Assert.NotNull (Find<menuBarScript> ());
	}

	[Fact]
	public void TailSwingsBackAndForth ()
	{
		Load ("menu");
		var tail = Find<tailScript> ().transform;
		Wait (1);
		// The tail is near 60 degrees after one second and back near 0 after two.
		Assert.InRange (tail.angle, 50, 70);
		Wait (1);
		Assert.InRange (tail.angle, -10, 10);
	}

	// The game scene with no boats of its own: the tests add theirs as the game master spawns them.
	static gameMasterScript Game ()
	{
		Load ("game");
		var master = Find<gameMasterScript> ();
		// One frame passes before boats are added, so the scene has stepped once.
		master.spawnSpeed = 1000;
		Wait (frame);
		return master;
	}

	static fisherScript Boat (gameMasterScript master, params int[] colors)
	{
		// The boat takes its colours as a UnityScript array, with its length passed alongside.
		var array = new UnityScript.Lang.Array ();
		foreach (var color in colors) {
			array.push (color);
		}
		var boat = master.addFisher ();
		boat.initFisher (array, colors.Length, master.fisherSpeed, master.gameObject);
		return boat;
	}

	// Holds Jump until the cursor is well inside the colour's band, then releases it.
	static void Shoot (barScript bar, int color)
	{
		while (bar.blocked) {
			Wait (frame);
		}
		Press ();
		float band;
		// Maps the cursor's x from [-4, 4] onto bands 0 to 6. For example, x = -1 gives 6*3/8 =
		// 2.25, which is band 2 with fraction 0.25. That is past 0.2, so the shot lands well
		// inside colour 2.
		while ((int)(band = 6 * (bar.cursor.transform.localPosition.x + 4) / 8) != color || band % 1 < 0.2f) {
			Wait (frame);
		}
		Release ();
	}

	/// <summary>
	/// Gives null when no such component is live.
	/// </summary>
	static T Find<T> () where T : Component => FindAll<T> ().FirstOrDefault ();

	static List<T> FindAll<T> () where T : Component
	{
		var all = new List<T> ();
		// Walks the tree depth first with a stack, so results are not in sibling order.
		var left = new Stack<Transform> (Engine.roots.Select (o => o.transform));
		while (left.Count > 0) {
			var next = left.Pop ();
			all.AddRange (next.gameObject.components.OfType<T> ());
			next.children.ForEach (left.Push);
		}
		return all;
	}
}
