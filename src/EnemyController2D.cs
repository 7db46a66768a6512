/*
 * Turns flags set by MoveLeft, MoveRight and Jump into PlatformerMotor2D input every frame. In the
 * motor's freedom state it reads the Horizontal and Vertical axes instead. MoveFast scales the
 * ground speed from the value read in Start.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformerMotor2D))]
public class EnemyController2D : MonoBehaviour {
	private PlatformerMotor2D _motor;
	private bool _enableOneWayPlatforms;
	private bool _oneWayPlatformsAreWalls;
	bool left, right, up;
	[HideInInspector]
	public bool IsWalk = true;
	bool stopController;
	private float currentSpeedWalk;
	private bool isJumping;
	
	void Start()
	{
		_motor = GetComponent<PlatformerMotor2D>();
		currentSpeedWalk = _motor.groundSpeed;
	}
	
	#region Freedom raycasting to detect one-way platforms
	
	private bool _restored = true;
	
	/// <summary>
	/// Returns at once while _restored is true. Otherwise it copies the saved one-way platform
	/// flags back to the motor once.
	/// </summary>
	void FreedomStateRestore(PlatformerMotor2D motor)
	{
		if (_restored) return;
		
		_restored = true;
		
		// Restore.
		_motor.enableOneWayPlatforms = _enableOneWayPlatforms;
		_motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
	}

	#region call function
	public void StopWalk()
	{
		IsWalk = false;
	}

	public void ResetWalk()
	{
		left = false;
		right = false;
	}

	public void Walk()
	{
		IsWalk = true;
	}

	/// <summary>
	/// Swaps the direction. With neither flag set nothing changes; with both set, the left branch
	/// wins and leaves only right.
	/// </summary>
	public void RevertWalk()
	{
		if(left)
		{
			right = true;
			left = false;
		}
		else if(right)
		{
			right = false;
			left = true;
		}
	}
	#endregion
	void Update()
	{
		if (_motor.motorState != PlatformerMotor2D.MotorState.FreedomState)
			FreedomStateRestore(_motor);
		
		if (_motor.motorState == PlatformerMotor2D.MotorState.FreedomState)
		{
			_motor.normalizedXMovement = Input.GetAxis("Horizontal");
			_motor.normalizedYMovement = Input.GetAxis("Vertical");
		}
        else
        {

		// isJumping latches after one jump, so holding the button does not jump again until JumpUp
		// clears it.
		if (up && _motor.motorState != PlatformerMotor2D.MotorState.Jumping && !isJumping)
		{
			isJumping = true;
            _motor.Jump();
			_motor.DisableRestrictedArea();
		}
			
		// Left wins if both flags are set. IsWalk false stops motion but keeps the flags, so Walk
		// resumes the same direction.
		if (left && IsWalk)
			_motor.normalizedXMovement = -1;
		else if (right && IsWalk)
			_motor.normalizedXMovement = 1;
        else
		_motor.normalizedXMovement = 0;
                       
	}
	

	}

	public void MoveLeft()
	{
		left = true;
	}

	public void MoveRight()
	{
		right = true;
	}

	public void Jump()
	{
		up = true;
	}

	public void JumpUp()
	{
		isJumping = false;
		up = false;
	}

	/// <summary>
	/// Scales the speed read in Start, so repeated calls do not compound: a base of 4 with speed
	/// 1.5 gives 6.
	/// </summary>
	public void MoveFast(float speed)
	{
		_motor.groundSpeed = currentSpeedWalk * speed;
	}

	public void ResetMoveFast()
	{
		_motor.groundSpeed = currentSpeedWalk;
	}
	#endregion
}
