/*
 * Aims a player's reticule with the right stick and, on the right trigger, flips the ground tile
 * under the reticule's pointer to that player's block type. Start reads the player number from
 * PlayerInfo and picks that player's pointer and circle sprite. Each Update counts down the dig
 * cooldown, then shows, turns or hides the reticule from the stick, then tries to dig. MorphTile
 * performs the flip, and the playerFacing read here is written by MoveLeftRight.
 */
using UnityEngine;
using XboxCtrlrInput;

public class BlockGun : MonoBehaviour {
	
	public Sprite[] circleSprites;
	public Sprite[] selectorBoxSprites;
	public GameObject purpleReticule, greenReticule, purplePointer, greenPointer;
	public float angularVelocity=12.0f;
	public float rayRange=3.0f;
	public float minDigTime=0.5f;
	
	private Transform _circleSpriteTransform;
	private Vector2 _rightStickDirection;
	private Vector3 _circleReticuleDirection;
	private SpriteRenderer _circleRenderer;
	/// <summary>
	/// Stick length at or below which the reticule stays visible but keeps its rotation, so small
	/// stick drift does not spin it.
	/// </summary>
	private float _radialDeadZone=0.25f;
	private float _rightTriggerDeadZone = 0.75f;
	private int _playerNumber;
	private MorphTile _collidedMorphTile;
	private Transform _reticulePointer;
	/// <summary>
	/// Seconds left before the next dig. Update clamps it at 0 so the trigger check can test for
	/// exactly 0.
	/// </summary>
	private float _digTime;
	
	// Use this for initialization
	void Start () {
		_playerNumber = gameObject.GetComponent<PlayerInfo>().playerNumber;
		for (int i=0; i<gameObject.transform.childCount;i++) {
			Transform child = gameObject.transform.GetChild (i);
			if(child.name == "CircularReticule"){
				_circleRenderer = child.GetComponent<SpriteRenderer>();
				_circleSpriteTransform = child;
				foreach(Transform grandChild in _circleSpriteTransform){
					if(grandChild.name=="Pointer"){
						_reticulePointer = grandChild.transform;
					}
				}
			}
		}
		// For players 1 and 2 the pointer set in the inspector takes precedence over any child
		// named Pointer found above.
		if (_playerNumber == 1) {
			_reticulePointer = purplePointer.transform;
		} else if (_playerNumber == 2) {
			_reticulePointer = greenPointer.transform;
		}
		// Player 1 uses circleSprites[0] and player 2 uses circleSprites[1]. A player number
		// outside the array's range throws here.
		_circleRenderer.sprite = circleSprites [_playerNumber-1];
	}
	
	// Update is called once per frame
	void Update () {
		_digTime -= Time.deltaTime;
		if (_digTime < 0) {
			_digTime = 0;
		}
		_rightStickDirection = new Vector2 (XCI.GetAxis (XboxAxis.RightStickX, _playerNumber), XCI.GetAxis (XboxAxis.RightStickY, _playerNumber));
		_circleReticuleDirection = new Vector3 (_rightStickDirection.x, _rightStickDirection.y, 0.0f);
		// Either axis past 0.1 shows this player's reticule and makes it the transform that is
		// rotated from then on.
		if (Mathf.Abs (_rightStickDirection.x) > 0.1 || Mathf.Abs (_rightStickDirection.y) > 0.1) {
			if (_playerNumber == 1) {
				purpleReticule.GetComponent<SpriteRenderer>().enabled = true;
				_circleSpriteTransform = purpleReticule.GetComponent<Transform>();
			} else if (_playerNumber == 2) {
				greenReticule.GetComponent<SpriteRenderer>().enabled = true;
				_circleSpriteTransform = greenReticule.GetComponent<Transform>();
			}
			_circleRenderer.enabled = true;
			if (_circleReticuleDirection.magnitude > _radialDeadZone) {
				Quaternion targetRotation = Quaternion.LookRotation (Vector3.forward, _circleReticuleDirection);
				// Eases toward the stick angle. At 60 frames a second t is 1/60 × 12 = 0.2, so
				// each frame closes a fifth of the remaining gap.
				_circleSpriteTransform.rotation = Quaternion.Lerp (_circleSpriteTransform.rotation, targetRotation, Time.deltaTime * angularVelocity);
			}
			if (gameObject.GetComponent<PlayerInfo>().playerFacing == -1) {
				Quaternion rotation = _circleSpriteTransform.localRotation;
				Vector3 rotationEulerAngles = rotation.eulerAngles;
				rotationEulerAngles.Set (-rotation.x, _circleSpriteTransform.localRotation.y, _circleSpriteTransform.localRotation.z);
				_circleSpriteTransform.localRotation = rotation;
			}
		} else if (_rightStickDirection.x < 0.01 && _rightStickDirection.y < 0.01) {
			_circleRenderer.enabled = false;
			_circleSpriteTransform.GetComponent<SpriteRenderer>().enabled = false;
		}
		// The trigger must be past 0.75 and the cooldown spent. A swap restarts the cooldown at
		// minDigTime, so with 0.5 the next swap comes at least half a second later.
		if (XCI.GetAxis(XboxAxis.RightTrigger, _playerNumber) > _rightTriggerDeadZone && _digTime == 0) {
			RaycastHit2D hit = Physics2D.Raycast (_reticulePointer.position, Vector3.forward);
			Debug.DrawRay (_reticulePointer.position, Vector3.forward * rayRange);
			if (hit && hit.collider.tag=="ground") {
				_collidedMorphTile = hit.transform.GetComponent<MorphTile> ();
				// Only tiles of the other player's type are swapped, which turns them into this
				// player's type.
				if (_collidedMorphTile.currentBlockType != _playerNumber) {
					_digTime = minDigTime;
					_collidedMorphTile.SwapBlockType ();
				}
			}
		}
	}
}
