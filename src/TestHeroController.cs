using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Rigidbody controller that drives forward at a constant speed with steering, pulled down by its
/// own gravity setting instead of the engine's, which also sets the jump speed for the jump height.
/// </summary>
[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody), typeof(UnityEngine.CapsuleCollider))]
public class TestHeroController : UnityEngine.MonoBehaviour
{
	public float speed;

	public float gravity;

	public float maxVelocityChange;

	public bool canJump;

	public float jumpHeight;

	private bool grounded;

	public TestHeroController() : base()
	{
		this.speed = 10f;
		this.gravity = 10f;
		this.maxVelocityChange = 10f;
		this.canJump = true;
		this.jumpHeight = 2f;
	}

	public virtual void Awake()
	{
		this.rigidbody.freezeRotation = true;
		this.rigidbody.useGravity = false;
	}

	public virtual void FixedUpdate()
	{
		float horizontal = 0;
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
			// On Android steering comes from device tilt along y, negated.
			horizontal = -UnityEngine.Input.acceleration.y;
		}
		else
		{
			horizontal = UnityEngine.Input.GetAxis("Horizontal");
		}
		if (grounded)
		{
			UnityEngine.Vector3 targetVelocity = new UnityEngine.Vector3(horizontal, 0, 1);
			targetVelocity = this.transform.TransformDirection(targetVelocity);
			targetVelocity *= speed;
			UnityEngine.Vector3 velocity = this.rigidbody.velocity;
			UnityEngine.Vector3 velocityChange = targetVelocity - velocity;
			// Only the horizontal velocity change is clamped per step; y is zeroed so gravity and
			// jumps are not cancelled.
			velocityChange.x = UnityEngine.Mathf.Clamp(velocityChange.x, -this.maxVelocityChange, this.maxVelocityChange);
			velocityChange.z = UnityEngine.Mathf.Clamp(velocityChange.z, -this.maxVelocityChange, this.maxVelocityChange);
			velocityChange.y = 0;
			this.rigidbody.AddForce(velocityChange, UnityEngine.ForceMode.VelocityChange);
			if (canJump && UnityEngine.Input.GetButton("Jump"))
			{
				this.rigidbody.velocity = new UnityEngine.Vector3(velocity.x, this.CalculateJumpVerticalSpeed(), velocity.z);
			}
		}
		// Its own gravity pulls it down every step, in the air and on the ground.
		this.rigidbody.AddForce(new UnityEngine.Vector3(0, -this.gravity * UnityEngine.Time.deltaTime, 0), UnityEngine.ForceMode.VelocityChange);
		// Turning happens every step, even in the air.
		this.transform.Rotate(0, horizontal * 3, 0);
		// Reset each step; OnCollisionStay sets it again while touching anything, so grounded
		// means in contact during the last physics step.
		grounded = false;
	}

	public virtual void OnCollisionStay()
	{
		grounded = true;
	}

	public virtual float CalculateJumpVerticalSpeed()
	{
		// v = sqrt(2gh); height 2 and gravity 10 give about 6.32.
		return UnityEngine.Mathf.Sqrt(2 * this.jumpHeight * this.gravity);
	}
}
