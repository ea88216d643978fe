/*
 * Keeps a camera behind its target in LateUpdate: it eases its yaw toward the target's, backs off
 * further and rises as player speed grows, and looks at a point above the target. OnGUI also draws
 * fadeTexture over the whole screen, with its alpha set moving by FadeIn or FadeOut.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	private PlayerController _playerController;

	private float _distance;

	/// <summary>
	/// Eased toward _distance by a tenth of the gap each frame.
	/// </summary>
	private float _currentDistance;

	public UnityEngine.Texture2D fadeTexture;

	private float fadeSpeed;

	private int drawDepth;

	private float currentAlpha;

	private float fadeDirection;

	/// <summary>
	/// Only the alpha is set; the other channels stay at their default of zero.
	/// </summary>
	private UnityEngine.Color mycolor;

	public SmoothFollow() : base()
	{
		this.distance = 10f;
		this.height = 5f;
		this.heightDamping = 2f;
		this.rotationDamping = 3f;
		this.fadeSpeed = 0.3f;
		this.drawDepth = -1000;
		this.fadeDirection = -1f;
	}

	public virtual void Awake()
	{
		this._playerController = (PlayerController)this.target.GetComponent(typeof(PlayerController));
	}

	public virtual void LateUpdate()
	{
		// Also returns when the target has been destroyed.
		if (!this.target)
		{
			return;
		}
		float wantedRotationAngle = this.target.eulerAngles.y;
		float wantedHeight = this.target.position.y + this.height;
		float currentRotationAngle = this.transform.eulerAngles.y;
		float currentHeight = this.transform.position.y;
		// Eases by rotationDamping times deltaTime of the gap: a value of 3 at 60 frames per
		// second closes 5 percent.
		currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * UnityEngine.Time.deltaTime);
		// The factor is heightDamping times one, not times deltaTime: Lerp clamps the default 2 to
		// 1, so the height starts from the goal each frame and the speed offset added below does
		// not build up.
		currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * 1f);
		UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);
		this._distance = PlayerManager.getInstance().getPlayerSpeed() <= 1.1f ? PlayerManager.getInstance().getPlayerSpeed() * 0.05f : PlayerManager.getInstance().getPlayerSpeed() * 0.05f;
		this._currentDistance = this._currentDistance + (this._distance - this._currentDistance) * 0.1f;
		this.transform.position = this.target.position;
		// The distance behind is distance times 0.4 plus _currentDistance: at rest, 10 gives 4
		// units, and at speed 20, once eased, 14.
		this.transform.position = this.transform.position - currentRotation * UnityEngine.Vector3.forward * distance * (0.4f + _currentDistance);
		// With height 5 and speed 2, the camera sits 6.5 above the target.
		float cameraHeight = currentHeight - 0.5f + 1f * PlayerManager.getInstance().getPlayerSpeed();
		UnityEngine.Vector3 position = this.transform.position;
		position.y = cameraHeight;
		this.transform.position = position;
		// The look point rises 0.5 per unit of speed above a base of 0.5.
		this.transform.LookAt(target.position + new UnityEngine.Vector3(0, 0.5f + 0.5f * PlayerManager.getInstance().getPlayerSpeed(), 0));
	}

	public virtual void OnGUI()
	{
		// Alpha moves by fadeSpeed per second, clamped to 0..1; at 0.3 a full fade takes about 3.3
		// seconds. It moves once a frame, on the repaint event.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
			this.currentAlpha = this.currentAlpha + this.fadeDirection * this.fadeSpeed * UnityEngine.Time.deltaTime;
		this.currentAlpha = UnityEngine.Mathf.Clamp01(this.currentAlpha);
		this.mycolor.a = this.currentAlpha;
		UnityEngine.GUI.color = this.mycolor;
		UnityEngine.GUI.depth = drawDepth;
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.fadeTexture);
	}

	/// <summary>
	/// Starts fully covered and clears.
	/// </summary>
	public virtual void FadeIn()
	{
		this.currentAlpha = 1f;
		this.fadeDirection = -1f;
	}

	/// <summary>
	/// Starts clear and covers the screen.
	/// </summary>
	public virtual void FadeOut()
	{
		this.currentAlpha = 0f;
		this.fadeDirection = 1f;
	}
}
