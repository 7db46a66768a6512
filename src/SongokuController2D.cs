/*
 * Turns keyboard input and the public left, right and up flags into PlatformerMotor2D movement,
 * jumps and a landing dust effect. Songoku pauses it through StopController and RunController and
 * launches jumps through JumpPop and ResetJump. While the character is transforming or dead,
 * Update does nothing. Motor fields that freedom state changes are saved once and restored once,
 * guarded by _restored.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

[RequireComponent (typeof(PlatformerMotor2D))]
public class SongokuController2D : MonoBehaviour
{
	private PlatformerMotor2D _motor;
	/// <summary>
	/// True while no saved freedom-state values are waiting to be restored, so save and restore
	/// each run only once per cycle.
	/// </summary>
	private bool _restored = true;

	private bool _enableOneWayPlatforms;
	private bool _oneWayPlatformsAreWalls;
	private bool left;
	private bool right;
	private bool up;
	private bool isJumping = false;
	private bool isDust = false;

	public tk2dSpriteAnimator dust;
	bool stopController = false;
	public bool downWall = false;
	float jumpHeightCurrent = 0;

	void Start ()
	{
		// cache the motor
		_motor = GetComponent<PlatformerMotor2D>();
		// Default jump height, put back by ResetJump after JumpPop changes it.
		jumpHeightCurrent = _motor.jumpHeight;
	}

	void FreedomStateSave (PlatformerMotor2D motor)
	{
		if (!_restored)
		{
			return;
		}

		_restored = false;

		// save whatever the motor will change while in
		// motorState == PlatformerMotor2D.MotorState.FreedomState
		_enableOneWayPlatforms = _motor.enableOneWayPlatforms;
		_oneWayPlatformsAreWalls = _motor.oneWayPlatformsAreWalls;
	}

	void FreedomStateRestore (PlatformerMotor2D motor)
	{
		if (_restored)
		{
			return;
		}

		_restored = true;

		// restore the state from FreedomStateSave()
		_motor.enableOneWayPlatforms = _enableOneWayPlatforms;
		_motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
	}

	void Update ()
	{
		if (ControllerManager.GetSongoku().isSaiyan || ControllerManager.GetSongoku().isDie) {
			return;
		}

		if (_motor.motorState != PlatformerMotor2D.MotorState.FreedomState)
		{
			FreedomStateRestore(_motor);
		}

		if (Input.GetKeyDown(KeyCode.UpArrow) || up) {
			// isJumping makes a held key or up flag jump only once; it clears on key release or in
			// JumpUp.
			if (!isJumping) {
				SoundManager.Instance.PlaySound (EncryptManager.decode("EAIPcQsRGxVDBxgTCUI="));
				isJumping = true;
				_motor.Jump();
				_motor.DisableRestrictedArea();
			}
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			isJumping = false;
		}
		_motor.jumpingHeld = Input.GetKey(KeyCode.UpArrow) || up;
	
		if (_motor.motorState == PlatformerMotor2D.MotorState.FreedomState)
		{
			_motor.normalizedXMovement = Input.GetAxis("Horizontal");
			_motor.normalizedYMovement = Input.GetAxis("Vertical");
		}
		else
		{
			// Axis input counts only beyond 0.5 and while not stopped. The left and right flags or
			// the arrow keys then override it with full speed.
			if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f && !stopController)
			{
				_motor.normalizedXMovement = Input.GetAxis("Horizontal");
			}
			else
			{
				_motor.normalizedXMovement = 0;
			}

			if (left || Input.GetKey(KeyCode.LeftArrow))
			{
				_motor.normalizedXMovement = -1f;
				downWall = false;
			}
			else if (right || Input.GetKey(KeyCode.RightArrow))
			{
				_motor.normalizedXMovement = 1f;
				downWall = false;
			}
			if (_motor.motorState == PlatformerMotor2D.MotorState.Jumping) {
				isDust = true;
			}
			// downWall forces downward movement until a horizontal press clears it.
			if (downWall) {
				_motor.normalizedYMovement = -1f;
			}
			// isDust is armed by any jump and plays the dust animation on the next landing, which
			// is hidden again after 0.33 s.
			if (_motor.motorState == PlatformerMotor2D.MotorState.Grounded && isDust) {
				dust.gameObject.SetActive (true);
				dust.Play ();
				DOTween.Sequence ().AppendInterval(0.33f).AppendCallback(()=> {
					dust.StopAndResetFrame();
					dust.gameObject.SetActive(false);
				});
				isDust = false;
			}
		}
	}

	public void MoveLeft ()
	{
		if (stopController) {
			return;
		}
		right = false;
		left = true;
	}

	public void MoveLeftUp ()
	{
		if (stopController) {
			return;
		}
		left = false;
	}

	public void MoveRight ()
	{
		if (stopController) {
			return;
		}
		left = false;
		right = true;
	}

	public void MoveRightUp ()
	{
		if (stopController) {
			return;
		}
		right = false;
	}

	public void Jump ()
	{
		if (stopController) {
			return;
		}
		up = true;
	}

	public void JumpUp ()
	{
		if (stopController) {
			return;
		}
		up = false;
		isJumping = false;
	}

	/// <summary>
	/// Clears every move flag and all horizontal motion. The Move and Jump methods ignore calls
	/// until RunController.
	/// </summary>
	public void StopController () {
		stopController = true;
		_motor.normalizedXMovement = 0;
		left = false;
		right = false;
		up = false;
		isJumping = false;
	}

	public void RunController () {
		stopController = false;
	}

	/// <summary>
	/// The jump height stays changed until ResetJump restores the cached default.
	/// </summary>
	public void JumpPop (float jumpHeight) {
		_motor.jumpHeight = jumpHeight;
		Jump ();
	}

	public void ResetJump () {
		JumpUp ();
		_motor.jumpHeight = jumpHeightCurrent;
	}
}
