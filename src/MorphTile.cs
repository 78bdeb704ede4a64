/*
 * Models a ground tile whose block type sets both its sprite and its physics layer. Type 1 uses
 * spriteArray[0] and layer 11; type 2 uses spriteArray[1] and layer 10.
 */
using UnityEngine;

public class MorphTile : MonoBehaviour {

	public Sprite[] spriteArray;
	public int initialPlayerBlocked=1;

	public Sprite currentSprite;
	private int _currentBlockType;
	private SpriteRenderer _currentlyRenderedSprite;

	
	// Use this for initialization
	void Start () {
		// The index is initialPlayerBlocked-1, so with two sprites it must be 1 or 2. Any value
		// other than 1 gives type 2.
		currentSprite = spriteArray[initialPlayerBlocked-1];
		if (initialPlayerBlocked == 1) {
			gameObject.layer = 11;
			_currentBlockType = 1;
		} else {
			_currentBlockType = 2;
			gameObject.layer = 10;
		}
		_currentlyRenderedSprite = gameObject.GetComponent<SpriteRenderer> ();
		_currentlyRenderedSprite.sprite = currentSprite;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public int currentBlockType{
		get{return _currentBlockType;}
	}



	public void SwapBlockType(){
		// Toggles by comparing the shown sprite, not _currentBlockType. Any tile not showing
		// spriteArray[0] becomes type 1.
		if (currentSprite == spriteArray [0]) {
			currentSprite = spriteArray [1];
			_currentBlockType = 2;
			gameObject.layer=10;
				}
		else {
			currentSprite = spriteArray [0];
			_currentBlockType=1;
			gameObject.layer=11;
		}
		_currentlyRenderedSprite.sprite = currentSprite;
	
}
}
