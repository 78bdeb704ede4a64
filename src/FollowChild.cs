/*
 * Keeps this object at the world x and y of its child named Player, with z forced to 0, without
 * dragging the child along.
 */
using UnityEngine;

public class FollowChild : MonoBehaviour {

	private Transform _playerTransform;
	private Vector3 _tempPlayerPosition;
	private int _myX, _myY;
	
	// Use this for initialization
	void Start () {
		for (int i=0; i<gameObject.transform.childCount;i++) {
			Transform child = gameObject.transform.GetChild (i);
			if(child.name == "Player"){
				_playerTransform = child;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 playerPosition = _playerTransform.position;
		_tempPlayerPosition = new Vector3 (_playerTransform.position.x, _playerTransform.position.y, 0);
		gameObject.transform.position = _tempPlayerPosition;
		// Moving the parent shifts the child by the same offset. Writing back the saved position
		// undoes that, so only the parent moves.
		_playerTransform.position = playerPosition;
	}
}
