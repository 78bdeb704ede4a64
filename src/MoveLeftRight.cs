/*
 * Moves the player sideways with the left stick by editing its position directly. It turns the
 * sprite to face the stick and records that facing in PlayerInfo for BlockGun. The run animation's
 * Speed comes from the Unity input axis named axisName, not from the stick.
 */
using UnityEngine;
using XboxCtrlrInput;

public class MoveLeftRight : MonoBehaviour {
	
	public Animator anim;

	public float speed = 1.0f;
	public string axisName = "Horizontal";

	private float _axisX;
	private Vector2 _newPosition;
	private Transform _circleSpriteTransform;
	private int _playerNumber=1;
	
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		_playerNumber = gameObject.GetComponent<PlayerInfo>().playerNumber;
		for (int i=0; i<gameObject.transform.childCount;i++) {
			Transform child = gameObject.transform.GetChild (i);
			if(child.name == "CircularReticule"){
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		anim.SetFloat("Speed",Mathf.Abs (Input.GetAxis (axisName)));
		if(XCI.GetAxis (XboxAxis.LeftStickX, _playerNumber)<0){
			if(_playerNumber == 1 || _playerNumber == 2){
				Vector3 newScale = transform.localScale;
				// Setting x to ±1 mirrors the sprite while leaving y alone, so player 2's flipped
				// y scale survives.
				newScale.x = -1;
				transform.localScale=newScale;
				gameObject.GetComponent<PlayerInfo>().playerFacing = -1;
			}
		}
		else if (XCI.GetAxis (XboxAxis.LeftStickX, _playerNumber)>0){
				if(_playerNumber == 1 || _playerNumber == 2){
					Vector3 newScale = transform.localScale;
					newScale.x = 1;
					transform.localScale=newScale;
					gameObject.GetComponent<PlayerInfo>().playerFacing = 1;
				}
							}

		if(Mathf.Abs(XCI.GetAxis (XboxAxis.LeftStickX, _playerNumber))>0){
			_newPosition = transform.position;
			_axisX = XCI.GetAxis (XboxAxis.LeftStickX, _playerNumber);
			// Speed is in units per second. With the stick at 0.5, speed 1 and a 1/60 s frame, the
			// player moves about 0.0083 units.
			float xMove = _newPosition.x + _axisX*speed*Time.deltaTime;
			_newPosition = new Vector2(xMove,transform.position.y);
			// Assigning a Vector2 sets z to 0.
			transform.position = _newPosition;
		}
		
	}
}
