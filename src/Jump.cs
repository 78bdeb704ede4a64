/*
 * Lets a grounded player jump with the A button, with a cooldown between jumps, and fires the Jump
 * and Land animator triggers.
 */
using UnityEngine;
using XboxCtrlrInput;

public class Jump : MonoBehaviour
{
	public Animator anim;


	public string jumpButton = "Fire1";                
	public float jumpPower = 500f;
	public Transform groundCheck;          
	public bool grounded = true;
	public float minJumpDelay = 0.5f;
	
	private float jumpTime;
	private bool jumped;
	private int _playerNumber=1;
	// Use this for initialization
	void Start ()
	{
		anim = gameObject.GetComponent<Animator> ();
		_playerNumber = gameObject.GetComponent<PlayerInfo>().playerNumber;
		// PlayerInfo inverts player 2's gravity, so the jump force is negated to push away from
		// its ground: 500 becomes -500.
		if (_playerNumber == 2) {
			jumpPower = - jumpPower;
				}
	}
	void Update()
	{
		// Check if player is near the ground
		if (_playerNumber == 1) {
			// The player is grounded when a line from the body to groundCheck hits that player's
			// ground layer: Ground_Black for player 1, Ground_White for player 2.
			grounded = Physics2D.Linecast (transform.position, groundCheck.position, 1 << LayerMask.NameToLayer ("Ground_Black"));
		} else if (_playerNumber == 2) {
			grounded = Physics2D.Linecast (transform.position, groundCheck.position, 1 << LayerMask.NameToLayer ("Ground_White"));
		}
		jumpTime -= Time.deltaTime;
		if (jumpTime < 0)
			jumpTime = 0;
		if (XCI.GetButtonDown (XboxButton.A, _playerNumber) && jumpTime == 0 && grounded)
		{
			// Jump
			jumped = true;
			grounded = false;
			anim.SetTrigger ("Jump");
			rigidbody2D.AddForce (transform.up * jumpPower);
			jumpTime = minJumpDelay;
		}


		// Landing feedback animation
		if (grounded && jumpTime <= 0f && jumped) {
			jumped = false;
			anim.SetTrigger ("Land");
		}
	}

}
