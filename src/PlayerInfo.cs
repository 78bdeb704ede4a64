using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	public int playerFacing;
	public int playerNumber=1;
	private int _playerTwoYScale = -1;
	
	// Use this for initialization
	void Start () {
		// Player 2 gets negative gravity and an upside-down y scale to walk beneath the ground.
		if (playerNumber == 2) {
			gameObject.GetComponent<Rigidbody2D>().gravityScale = -1;
			Vector3 newScale = gameObject.transform.localScale;
			newScale.y = _playerTwoYScale;
			gameObject.GetComponent<Transform>().localScale = newScale;
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
