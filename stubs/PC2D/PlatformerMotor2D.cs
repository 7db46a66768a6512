// Stand-in for the platformer motor plug-in: a kinematic mover of its object's BoxCollider2D box.
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
	// FreedomState is never entered here: the motor has no restricted areas or ladders.
	public enum MotorState { FreedomState, Jumping, Falling, FallingFast, Grounded }

	public float normalizedXMovement;
	public float normalizedYMovement;
	public float groundSpeed = 8f;
	public float jumpHeight = 1.5f;
	public bool jumpingHeld;
	public bool enableOneWayPlatforms = true;
	public bool oneWayPlatformsAreWalls;

	const float GRAVITY = 25f;
	const float MAX_FALL_SPEED = 20f;
	const float FAST_FALL_SPEED = 12f;
	const float EXTRA_JUMP_HEIGHT = 0.5f;
	const float JUMP_WINDOW = 0.2f;
	const float GROUND_CHECK = 0.05f;
	const float SKIN = 0.005f;

	Vector2 _velocity;
	MotorState _motorState = MotorState.Falling;
	float jumpWindow;
	bool jumped;
	float jumpStartY;
	float jumpTarget;

	public Vector2 velocity { get { return _velocity; } }

	public MotorState motorState { get { return _motorState; } }

	// Jumps at once from the ground, or on landing within JUMP_WINDOW seconds.
	// jumpHeight is always reached; holding jumpingHeld adds EXTRA_JUMP_HEIGHT.
	public void Jump ()
	{
		jumpWindow = JUMP_WINDOW;
	}

	public void DisableRestrictedArea ()
	{
	}

	void FixedUpdate ()
	{
		float dt = Time.deltaTime;
		if (dt <= 0)
			return;
		Vector2 c, s;
		Box (out c, out s);
		float bottom = c.y - s.y / 2;
		float groundTop = GroundTop (c, s);
		bool grounded = !float.IsNaN (groundTop) && _velocity.y <= 0;
		float vy = grounded ? 0 : _velocity.y;
		jumpWindow -= dt;
		if (grounded && jumpWindow > 0) {
			jumpWindow = 0;
			jumped = true;
			jumpStartY = bottom;
			jumpTarget = jumpHeight;
			vy = Mathf.Sqrt (2 * GRAVITY * (jumpTarget + EXTRA_JUMP_HEIGHT));
			grounded = false;
		}
		if (jumped && vy > 0 && !jumpingHeld) {
			float left = jumpTarget - (bottom - jumpStartY);
			vy = Mathf.Min (vy, left > 0 ? Mathf.Sqrt (2 * GRAVITY * left) : 0);
		}
		float dy;
		if (grounded) {
			dy = groundTop - bottom;
		} else {
			float old = vy;
			vy = Mathf.Max (vy - GRAVITY * dt, -MAX_FALL_SPEED);
			dy = (old + vy) / 2 * dt;
		}

		float dx = Move (c, s, Mathf.Clamp (normalizedXMovement, -1, 1) * groundSpeed * dt, false);
		c.x += dx;
		float wanted = dy;
		dy = Move (c, s, dy, true);
		c.y += dy;
		if (dy != wanted && !grounded)
			vy = 0;
		transform.position += new Vector3 (dx, dy, 0);

		_velocity = new Vector2 (dx / dt, vy);
		if (vy <= 0 && !float.IsNaN (GroundTop (c, s))) {
			jumped = false;
			_motorState = MotorState.Grounded;
		} else if (vy > 0) {
			_motorState = MotorState.Jumping;
		} else {
			_motorState = vy < -FAST_FALL_SPEED ? MotorState.FallingFast : MotorState.Falling;
		}
	}

	// The centre and size of the object's box (a point when it has none).
	void Box (out Vector2 c, out Vector2 s)
	{
		BoxCollider2D col = GetComponent<BoxCollider2D> ();
		c = col != null ? col.bounds.center : transform.position;
		s = col != null ? col.bounds.size : Vector3.zero;
	}

	// How far the box goes along one axis before it touches a solid collider ahead of it.
	float Move (Vector2 c, Vector2 s, float d, bool vertical)
	{
		if (d == 0)
			return 0;
		Vector2 center = c + (vertical ? new Vector2 (0, d) : new Vector2 (d, 0));
		foreach (Collider2D col in Physics2D.OverlapBoxAll (center, s - new Vector2 (2 * SKIN, 2 * SKIN), 0)) {
			if (!Blocks (col, vertical, d))
				continue;
			Bounds b = col.bounds;
			float near = vertical ? (d > 0 ? b.min.y - (c.y + s.y / 2) : b.max.y - (c.y - s.y / 2))
				: (d > 0 ? b.min.x - (c.x + s.x / 2) : b.max.x - (c.x - s.x / 2));
			// Only colliders that were not already overlapping the box stop it.
			if (d > 0 && near >= -2 * SKIN)
				d = Mathf.Max (0, Mathf.Min (d, near));
			else if (d < 0 && near <= 2 * SKIN)
				d = Mathf.Min (0, Mathf.Max (d, near));
		}
		return d;
	}

	// The top of the highest solid collider touching the box from below, or NaN.
	float GroundTop (Vector2 c, Vector2 s)
	{
		float top = float.NaN;
		float bottom = c.y - s.y / 2;
		Vector2 center = new Vector2 (c.x, bottom - GROUND_CHECK / 2);
		foreach (Collider2D col in Physics2D.OverlapBoxAll (center, new Vector2 (s.x - 2 * SKIN, GROUND_CHECK), 0)) {
			float t = col.bounds.max.y;
			if (Blocks (col, true, -1) && t <= bottom + 2 * SKIN && !(t <= top))
				top = t;
		}
		return top;
	}

	// Solid: not a trigger, not this object or its children, not another motor, not a falling body.
	// One-way platforms stop only a fall (and walk when they are walls).
	bool Blocks (Collider2D col, bool vertical, float d)
	{
		if (col.isTrigger || col.GetComponent<PlatformerMotor2D> () != null)
			return false;
		for (Transform t = col.transform; t != null; t = t.parent)
			if (t == transform)
				return false;
		Rigidbody2D body = col.attachedRigidbody;
		if (body != null && !body.isKinematic)
			return false;
		if (col.CompareTag (Tags.ONEWAY))
			return enableOneWayPlatforms && (vertical ? d < 0 : oneWayPlatformsAreWalls);
		return true;
	}
}
