using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the static world, run one at a time; each loads a fresh scene.
public class JobTests {

	static void Play (string line, int frames = 1) {
		for (int i = 0; i < frames; i++) {
			Program.Frame (line);
		}
	}

	static GameObject Player (GameObject group) => group.transform.GetChild (0).gameObject;

	static float Angle (GameObject reticule) => reticule.transform.rotation.eulerAngles.z;

	public JobTests () {
		Program.Load ();
	}

	[Fact]
	public void TileStartsAsItsTypeAndSwapsToTheOther () {
		Play ("");
		MorphTile tile = Program.tiles[1];
		Assert.Equal (new[] { 1, 2 }, new[] { Program.tiles[0].currentBlockType, tile.currentBlockType });
		Assert.Equal ((11, 10), (Program.tiles[0].gameObject.layer, tile.gameObject.layer));
		Assert.Same (tile.spriteArray[1], tile.GetComponent<SpriteRenderer> ().sprite);
		tile.SwapBlockType ();
		Assert.Equal ((1, 11), (tile.currentBlockType, tile.gameObject.layer));
		Assert.Same (tile.spriteArray[0], tile.GetComponent<SpriteRenderer> ().sprite);
	}

	[Fact]
	public void AimShowsTheReticuleTurnsItToTheStickAndHidesTheCircleOnRelease () {
		Play ("RightStickX1=1 RightStickY1=-1", 30);
		SpriteRenderer circle = Player (Program.purpleGroup).transform.GetChild (1).GetComponent<SpriteRenderer> ();
		Assert.True (Program.purpleReticule.GetComponent<SpriteRenderer> ().enabled && circle.enabled);
		Assert.Equal (225, Angle (Program.purpleReticule), 0);
		Play ("");
		Assert.False (circle.enabled || Program.purpleReticule.GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void AimInsideTheDeadZoneShowsButDoesNotTurn () {
		Play ("RightStickX1=0.2", 10);
		Assert.True (Program.purpleReticule.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (0, Angle (Program.purpleReticule));
	}

	[Fact]
	public void DigTurnsTheOtherPlayersTileUnderThePointer () {
		// At 225° the Pointer, one unit from the reticule at (0, 1), lands near (0.71, 0.29),
		// inside tile 1's box, which spans 0.5 to 1.5 in x; that tile was green's (2) and becomes
		// purple's (1).
		Play ("RightStickX1=1 RightStickY1=-1", 30);
		Play ("RightTrigger1=1");
		Assert.Equal (new[] { 1, 1, 1, 2, 1, 2 }, Program.tiles.Select (tile => tile.currentBlockType));
	}

	[Fact]
	public void DigLeavesOwnTilesAndWaitsMinDigTimeBeforeTheNext () {
		Play ("RightStickY1=-1", 30);
		// Tile 0 is already purple's own type, so pulling the trigger with the stick held down
		// must leave it at 1.
		Play ("RightTrigger1=1");
		Assert.Equal (1, Program.tiles[0].currentBlockType);
		Play ("RightStickX1=1 RightStickY1=-1", 30);
		Play ("RightTrigger1=1");
		// Turning tile 1 back by hand sets up a second dig: 20 more frames of trigger do nothing,
		// yet by 40 the tile flips, so the wait after a dig lies between about 1/3 and 2/3 s.
		Program.tiles[1].SwapBlockType ();
		Play ("RightTrigger1=1", 20);
		Assert.Equal (2, Program.tiles[1].currentBlockType);
		Play ("RightTrigger1=1", 20);
		Assert.Equal (1, Program.tiles[1].currentBlockType);
	}

	[Fact]
	public void MoveWalksAlongTheStickAndFacesThatWay () {
		GameObject player = Player (Program.purpleGroup);
		Play ("LeftStickX1=-1 Horizontal=-0.5", 60);
		// Sixty frames of 1/60 s with the stick fully left carry the player one unit; Speed holds
		// the size of the Horizontal axis, 0.5 for -0.5, not the pad stick.
		Assert.Equal (-1, player.transform.position.x, 3);
		Assert.Equal ((-1f, -1), (player.transform.localScale.x, player.GetComponent<PlayerInfo> ().playerFacing));
		Assert.Equal (0.5f, player.GetComponent<Animator> ().floats["Speed"]);
	}

	[Fact]
	public void JumpPushesUpAndLandsBackOnOwnGround () {
		Play ("A1");
		Animator anim = Player (Program.purpleGroup).GetComponent<Animator> ();
		Assert.Equal (new[] { "Jump" }, anim.triggers);
		Assert.Equal (500, Player (Program.purpleGroup).GetComponent<Rigidbody2D> ().force.y);
		Play ("", 40);
		Assert.Equal (new[] { "Jump", "Land" }, anim.triggers);
	}

	[Fact]
	public void JumpWaitsMinJumpDelayAndGroundPushesPlayerTwoDownAndLandsNotOnTheOthersGround () {
		Play ("A1", 2);
		// The second press, one frame later, falls inside the minimum jump delay and adds no
		// trigger.
		Assert.Single (Player (Program.purpleGroup).GetComponent<Animator> ().triggers);
		Play ("G");
		Play ("A2");
		Animator anim = Player (Program.greenGroup).GetComponent<Animator> ();
		// With tile 0 still purple's type, green's press makes no jump; after the swap to green's
		// type it jumps with force -500.
		Assert.Empty (anim.triggers);
		Program.tiles[0].SwapBlockType ();
		Play ("A2");
		Assert.Equal (-500, Player (Program.greenGroup).GetComponent<Rigidbody2D> ().force.y);
		Program.tiles[0].SwapBlockType ();
		// With tile 0 back on purple's type, green never lands, so no Land trigger follows its
		// Jump.
		Play ("", 40);
		Assert.Equal (new[] { "Jump" }, anim.triggers);
	}

	[Fact]
	public void PlayerTwoHasReversedGravityAndIsUpsideDown () {
		Play ("G");
		// Green is switched on during G's frame, after Engine has picked the active behaviours, so
		// its scripts start only on this next frame.
		Play ("");
		GameObject player = Player (Program.greenGroup);
		Assert.Equal ((-1f, -1f), (player.GetComponent<Rigidbody2D> ().gravityScale, player.transform.localScale.y));
	}

	[Fact]
	public void FollowKeepsTheGroupOnItsPlayer () {
		Play ("LeftStickX1=1", 30);
		Play ("");
		Vector3 player = Player (Program.purpleGroup).transform.position;
		Assert.Equal (0.5f, player.x, 3);
		Assert.Equal ((player.x, player.y, 0f), (Program.purpleGroup.transform.position.x, Program.purpleGroup.transform.position.y, Program.purpleGroup.transform.position.z));
	}

	[Fact]
	public void GameKeepsEachReticuleOnItsPlayerAndGBringsGreenIn () {
		Play ("");
		Assert.Equal ((0f, 1f), (Program.purpleReticule.transform.position.x, Program.purpleReticule.transform.position.y));
		Assert.False (Program.greenGroup.activeSelf);
		Play ("G");
		Play ("");
		Assert.True (Program.greenGroup.activeSelf);
		Assert.Equal ((0f, -1f), (Program.greenReticule.transform.position.x, Program.greenReticule.transform.position.y));
	}
}
