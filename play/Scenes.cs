/*
 * Builds each scene in code: Register maps scene names to builder actions that Engine runs when
 * SceneManager loads that name. Each builder creates GameObjects, which start as scene roots. It
 * then attaches the scripts, fills their public fields and links the objects that refer to each
 * other. The boat and its color and ballon pieces are built as prefabs outside the scene and
 * handed to the game master as fisherPrefab.
 */
using UnityEngine;
using UnityEngine.UI;

// What the editor's scenes hold: the GameObjects, the scripts attached to them and their inspector
// values. There is no art: sprites and clips are named placeholders.
public static class Scenes
{
	public static void Register ()
	{
		Engine.AddScene ("menu", Menu);
		Engine.AddScene ("game", Game);
		Engine.AddScene ("leaderboard", LeaderBoard);
		// The instructions and credits scenes each hold a single object with only a returnScript.
		Engine.AddScene ("instructions", () => new GameObject ("instructions").AddComponent<returnScript> ());
		Engine.AddScene ("credits", () => new GameObject ("credits").AddComponent<returnScript> ());
	}

	static void Menu ()
	{
		var menu = new GameObject ("menu").AddComponent<menuBarScript> ();
		menu.options = new [] { "game", "leaderboard", "instructions", "credits" };
		menu.buttons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Each button is named after its option, such as "gameButton". The buttons are stacked
			// downward from y 1.5 to -1.5, one unit apart, and only the first starts active.
			menu.buttons [i] = Child (menu.gameObject, menu.options [i] + "Button", 0, 1.5f - i);
			menu.buttons [i].SetActive (i == 0);
		}
		var tail = new GameObject ("tail").AddComponent<tailScript> ();
		tail.lowerLimit = -30;
		tail.upperLimit = 30;
		tail.speed = 1;
		tail.transform.localPosition = new Vector3 (0, -3);
	}

	static void Game ()
	{
		var master = new GameObject ("gameMaster").AddComponent<gameMasterScript> ();
		master.GameTime = 60;
		master.initialX = -8.5f;
		master.lowerLimit = -3;
		master.upperLimit = 3;
		master.spawnSpeed = 3;
		master.spawnRange = 1;
		master.spawnIncrease = 0.1f;
		master.spawnTimeIncrease = 5;
		master.fisherSpeed = 1.5f;
		master.fisherRange = 0.3f;
		master.fisherIncrease = 0.1f;
		master.fisherTimeIncrease = 5;
		master.colorsTimeIncrease = 10;
		master.maxColors = 6;
		master.minBallonSize = 2;
		master.maxBallonSize = 5;
		master.boatSprites = new [] { new Sprite { name = "boat0" }, new Sprite { name = "boat1" }, new Sprite { name = "boat2" } };
		master.scoreText = Label ("score", -6, 4.5f);
		master.timeText = Label ("time", 6, 4.5f);
		master.endGameText = Label ("endGame", 0, 0);
		master.fisherPrefab = Boat ();

		var music = new GameObject ("musicPlayer").AddComponent<musicPlayerScript> ();
		music.audioSource = music.gameObject.AddComponent<AudioSource> ();
		music.sounds = new AudioClip[6];
		for (int i = 0; i < 6; i++) {
			// Each clip lasts half a second, so the stub AudioSource reports isPlaying for 0.5 s
			// of game time after Play.
			music.sounds [i] = new AudioClip { name = "color" + i, length = 0.5f };
		}

		var bar = new GameObject ("bar").AddComponent<barScript> ();
		bar.transform.localPosition = new Vector3 (0, -4.5f);
		bar.lowerLimit = -4;
		bar.upperLimit = 4;
		bar.step = 0.5f;
		bar.blockDelay = 1;
		bar.cursor = Child (bar.gameObject, "cursor", 0, 0);
		bar.effects = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// These are the centres of six equal slices of the bar's range -4..4, each 8/6 wide:
			// effect 0 sits at x -3.33 and effect 5 at x 3.33, half a unit above the bar.
			bar.effects [i] = Child (bar.gameObject, "effect" + i, -4 + (i + 0.5f) * 8 / 6, 0.5f);
			bar.effects [i].SetActive (false);
		}
		// Bar and game master refer to each other, so both objects must exist before these links
		// are set.
		bar.gameMaster = master.gameObject;
		bar.musicPlayerBhv = music;
		master.bar = bar.gameObject;
	}

	static GameObject Boat ()
	{
		// Prefab takes the object out of the scene roots, so none of its scripts run in frames.
		// Child also keeps the boat's children out of the roots.
		var boat = Engine.Prefab ("boat");
		boat.AddComponent<SpriteRenderer> ();
		var fisher = boat.AddComponent<fisherScript> ();
		fisher.dyingDelay = 1;
		fisher.colorDelay = 0.5f;
		fisher.rotationPoint = new Vector3 (1, -0.5f);
		fisher.rotationDelay = 2;
		fisher.ballonParent = Child (boat, "ballonParent", 0, 1);
		fisher.colorsSprite = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			fisher.colorsSprite [i] = Engine.Prefab ("color" + i);
			fisher.colorsSprite [i].AddComponent<SpriteRenderer> ();
		}
		fisher.ballonsSprites = new GameObject[6];
		// The ballon at each index has that many slots, stacked 0.6 apart: ballon0 has none, and
		// ballon5 has slots at y 0 to 2.4.
		for (int length = 0; length < 6; length++) {
			var ballon = Engine.Prefab ("ballon" + length);
			ballon.AddComponent<SpriteRenderer> ();
			var slots = ballon.AddComponent<ballonScript> ();
			slots.colorsParents = new GameObject[length];
			slots.colorsSprites = new GameObject[length];
			for (int i = 0; i < length; i++) {
				slots.colorsParents [i] = Child (ballon, "slot" + i, 0, 0.6f * i);
			}
			fisher.ballonsSprites [length] = ballon;
		}
		return boat;
	}

	static void LeaderBoard ()
	{
		var board = new GameObject ("leaderboard");
		board.AddComponent<leaderBoardScript> ().text = board.AddComponent<Text> ();
		board.AddComponent<returnScript> ();
	}

	/// <summary>
	/// The new object first becomes a scene root. SetParent then moves it from the roots into the
	/// parent's children, and the position set afterwards is relative to the parent.
	/// </summary>
	static GameObject Child (GameObject parent, string name, float x, float y)
	{
		var child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		child.transform.localPosition = new Vector3 (x, y);
		return child;
	}

	static Text Label (string name, float x, float y)
	{
		var label = new GameObject (name);
		label.transform.localPosition = new Vector3 (x, y);
		return label.AddComponent<Text> ();
	}
}
