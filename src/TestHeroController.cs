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
		float horizontal = (float)0;
		if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android))
		{
			// On Android steering comes from device tilt along y, negated.
			horizontal = (float)-UnityEngine.Input.acceleration.y;
		}
		else
		{
			horizontal = (float)UnityEngine.Input.GetAxis("Horizontal");
		}
		if ((bool)grounded)
		{
			UnityEngine.Vector3 vector = new UnityEngine.Vector3(horizontal, (float)0, (float)1);
			vector = this.transform.TransformDirection(vector);
			vector *= speed;
			UnityEngine.Vector3 a = this.rigidbody.velocity;
			UnityEngine.Vector3 vector2 = vector - a;
			// Only the horizontal velocity change is clamped per step; y is zeroed so gravity and
			// jumps are not cancelled.
			vector2.x = (float)UnityEngine.Mathf.Clamp(vector2.x, ((float)-this.maxVelocityChange), ((float)this.maxVelocityChange));
			vector2.z = (float)UnityEngine.Mathf.Clamp(vector2.z, ((float)-this.maxVelocityChange), ((float)this.maxVelocityChange));
			vector2.y = (float)0;
			this.rigidbody.AddForce(vector2, UnityEngine.ForceMode.VelocityChange);
			if ((bool)canJump && (bool)UnityEngine.Input.GetButton("Jump"))
			{
				this.rigidbody.velocity = new UnityEngine.Vector3(a.x, (float)this.CalculateJumpVerticalSpeed(), a.z);
			}
		}
		// Its own gravity pulls it down every step, in the air and on the ground.
		this.rigidbody.AddForce(new UnityEngine.Vector3((float)0, (float)-this.gravity * UnityEngine.Time.deltaTime, (float)0), UnityEngine.ForceMode.VelocityChange);
		// Turning happens every step, even in the air.
		this.transform.Rotate((float)0, (float)((float)horizontal * (float)3), (float)0);
		// Reset each step; OnCollisionStay sets it again while touching anything, so grounded
		// means in contact during the last physics step.
		grounded = (bool)false;
	}

	public virtual void OnCollisionStay()
	{
		grounded = (bool)true;
	}

	public virtual float CalculateJumpVerticalSpeed()
	{
		// v = sqrt(2gh); height 2 and gravity 10 give about 6.32.
		return (float)UnityEngine.Mathf.Sqrt(((float)((float)((float)2 * (float)this.jumpHeight) * (float)this.gravity)));
	}
}
