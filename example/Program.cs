// The start: plays the engine's part. It builds in code what the scene would hold, then plays one
// frame of 1/60 s for each line read from standard input and prints what the frame left.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Tile i stands at x = i, y = 0 and starts blocked for player i % 2 + 1, so the row reads 1,
	/// 2, 1, 2, 1, 2; Frame prints their currentBlockType in this order.
	/// </summary>
	public static MorphTile[] tiles;
	public static GameObject purpleGroup, greenGroup, purpleReticule, greenReticule;

	public static void Main () {
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Frame (line));
		}
	}

	public static void Load () {
		// Emptying the engine's lists first lets Load run again, as each test does, without the
		// previous scene's objects still being found or updated.
		Engine.Clear ();
		var tileSprites = new[] { new Sprite { name = "purpleTile" }, new Sprite { name = "greenTile" } };
		tiles = new MorphTile[6];
		for (int i = 0; i < tiles.Length; i++) {
			GameObject tile = Make ("Tile", null, i, 0);
			tile.tag = "ground";
			tile.AddComponent<SpriteRenderer> ();
			tile.AddComponent<BoxCollider2D> ();
			tiles[i] = tile.AddComponent<MorphTile> ();
			tiles[i].spriteArray = tileSprites;
			tiles[i].initialPlayerBlocked = i % 2 + 1;
		}
		// The reticules are built before the players because Player copies purpleReticule,
		// greenReticule and their Pointer children into each BlockGun.
		purpleReticule = Reticule ("PurpleReticule");
		greenReticule = Reticule ("GreenReticule");
		purpleGroup = Player ("purple", 1, 1);
		greenGroup = Player ("green", 2, -1);
		GameInfo game = new GameObject ("GameInfo").AddComponent<GameInfo> ();
		game.purpleReticule = purpleReticule;
		game.greenReticule = greenReticule;
		game.purplePlayer = purpleGroup;
		game.greenPlayer = greenGroup;
		// Engine starts and updates a behaviour only while its object is active in hierarchy, so
		// nothing under the green group runs until the group is activated again.
		greenGroup.SetActive (false);
	}

	// NAME=VALUE holds an axis for this frame, a bare NAME is pressed in it.
	public static string Frame (string line) {
		// For example "RightStickX1=1 A1" sets axis RightStickX1 to 1 and presses A1; a word with
		// two or more '=' counts as a press, and a value float.Parse cannot read throws.
		foreach (string word in line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
			string[] pair = word.Split ('=');
			if (pair.Length == 2) {
				Input.axes[pair[0]] = float.Parse (pair[1], CultureInfo.InvariantCulture);
			} else {
				Input.presses.Add (word);
			}
		}
		// Play clears the axes and presses once the frame is done, so each line's input lasts
		// exactly one frame.
		Engine.Play (1 / 60f);
		// A group whose own flag is off is left out; child 0 is its Player, the first object that
		// Player attaches to it.
		var shown = new[] { purpleGroup, greenGroup }.Where (group => group.activeSelf).Select (group => Show (group.transform.GetChild (0).gameObject));
		return string.Join (" | ", shown.Concat (new[] { purpleReticule, greenReticule }.Select (reticule => $"{reticule.name} {Xy (reticule.transform.position)} {reticule.transform.rotation.eulerAngles.z:0}°"))
			.Append ("tiles " + string.Join (" ", tiles.Select (tile => tile.currentBlockType))));
	}

	static string Show (GameObject player) {
		var body = player.GetComponent<Rigidbody2D> ();
		var anim = player.GetComponent<Animator> ();
		return $"{player.tag} {Xy (player.transform.position)} facing {player.GetComponent<PlayerInfo> ().playerFacing} scale {Xy (player.transform.localScale)} gravity {body.gravityScale} force {Xy (body.force)} "
			+ string.Join (" ", anim.floats.Select (pair => $"{pair.Key}={pair.Value:0.##}").Concat (anim.triggers));
	}

	/// <summary>
	/// Invariant culture keeps '.' as the decimal sign in any locale, and 0.## drops trailing
	/// zeros, so 0.5 prints as 0.5 and 1.0 as 1.
	/// </summary>
	static string Xy (Vector3 v) => FormattableString.Invariant ($"({v.x:0.##}, {v.y:0.##})");

	static GameObject Make (string name, GameObject parent, float x, float y) {
		var gameObject = new GameObject (name);
		gameObject.transform.parent = parent?.transform;
		gameObject.transform.localPosition = new Vector3 (x, y, 0);
		return gameObject;
	}

	static GameObject Reticule (string name) {
		GameObject reticule = Make (name, null, 0, 0);
		reticule.AddComponent<SpriteRenderer> ().enabled = false;
		// The Pointer sits one unit along the reticule's local y, so turning the reticule swings
		// it round the reticule's centre.
		Make ("Pointer", reticule, 0, 1);
		return reticule;
	}

	// A group that follows its child "Player", who stands at (0, y).
	static GameObject Player (string colour, int number, float y) {
		GameObject group = Make (colour + "Group", null, 0, 0);
		group.AddComponent<FollowChild> ();
		GameObject player = Make ("Player", group, 0, y);
		player.tag = colour + "Player";
		player.AddComponent<PlayerInfo> ().playerNumber = number;
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Animator> ();
		player.AddComponent<MoveLeftRight> ();
		player.AddComponent<Jump> ().groundCheck = Make ("GroundCheck", player, 0, -0.6f).transform;
		BlockGun gun = player.AddComponent<BlockGun> ();
		gun.circleSprites = new[] { new Sprite { name = "purpleCircle" }, new Sprite { name = "greenCircle" } };
		gun.purpleReticule = purpleReticule;
		gun.greenReticule = greenReticule;
		gun.purplePointer = purpleReticule.transform.GetChild (0).gameObject;
		gun.greenPointer = greenReticule.transform.GetChild (0).gameObject;
		// GroundCheck is made first, so this circle is the player's child 1, as the tests read it.
		Make ("CircularReticule", player, 0, 0).AddComponent<SpriteRenderer> ();
		return group;
	}
}
