/*
 * Each frame moves each player's reticule to that player's x and y, found by tag, with z set to 0.
 * Pressing G activates the green player.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {

	public GameObject purpleReticule, greenReticule;
	public GameObject purplePlayer, greenPlayer;

	private Vector2 _purplePlayerLocation, _greenPlayerLocation;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		_purplePlayerLocation = GameObject.FindGameObjectWithTag ("purplePlayer").transform.position;
		// While the green player is inactive, its last stored location is kept (zero at first), so
		// the green reticule stays put.
		if(greenPlayer.activeSelf){
				_greenPlayerLocation = GameObject.FindGameObjectWithTag ("greenPlayer").transform.position;
			}
		purpleReticule.transform.position = new Vector3(_purplePlayerLocation.x, _purplePlayerLocation.y, 0);
		greenReticule.transform.position = new Vector3(_greenPlayerLocation.x, _greenPlayerLocation.y, 0);
		if (Input.GetKeyDown (KeyCode.G)) {
			greenPlayer.SetActive (true);
		}

	}
}
