using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Camera that trails the target at a speed-dependent distance and height, and draws a full-screen
/// fade texture over the GUI.
/// </summary>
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

	private float _currentDistance;

	public UnityEngine.Texture2D fadeTexture;

	private float fadeSpeed;

	private int drawDepth;

	private float currentAlpha;

	private float fadeDirection;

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
		// The target must carry a PlayerController; the lookup runs once, so changing the target
		// later leaves this pointing at the old one.
		this._playerController = ((PlayerController)((UnityEngine.Component)this.target).GetComponent(typeof(PlayerController)));
	}

	public virtual void LateUpdate()
	{
		if (!this.target)
		{
			return;
		}
		float num = (float)this.target.eulerAngles.y;
		float num2 = (float)((float)this.target.position.y + (float)this.height);
		float y = (float)this.transform.eulerAngles.y;
		float y2 = (float)this.transform.position.y;
		y = (float)UnityEngine.Mathf.LerpAngle(y, num, ((float)((float)this.rotationDamping * (float)UnityEngine.Time.deltaTime)));
		// The factor is heightDamping times one, not times deltaTime: Lerp clamps the default 2 to
		// 1, so the height starts from the goal each frame and the speed offset added below does
		// not build up.
		y2 = (float)UnityEngine.Mathf.Lerp(y2, num2, ((float)((float)this.heightDamping * (float)1f)));
		UnityEngine.Quaternion quaternion = UnityEngine.Quaternion.Euler((float)0, y, (float)0);
		// Both branches give speed times 0.05, so the 1.1 threshold has no effect; speed 20 gives
		// 1.
		this._distance = (float)((float)PlayerManager.getInstance().getPlayerSpeed() <= (float)1.1f ? (float)((float)PlayerManager.getInstance().getPlayerSpeed() * (float)0.05f) : (float)((float)PlayerManager.getInstance().getPlayerSpeed() * (float)0.05f));
		// Eases the distance 10% of the way toward the goal each frame, so it settles over frames,
		// not seconds.
		this._currentDistance = (float)((float)this._currentDistance + (float)(((float)((float)this._distance - (float)this._currentDistance)) * (float)0.1f));
		this.transform.position = this.target.position;
		// Backs off along the target's heading by distance times (0.4 + eased distance), e.g. 10
		// times 1.4 at speed 20.
		this.transform.position = this.transform.position - quaternion * UnityEngine.Vector3.forward * distance * (0.4f + _currentDistance);
		// Camera height rises by one unit per unit of speed, and the look-at point below rises by
		// half that.
		float y3 = (float)((float)((float)y2 - 0.5f) + (float)1f * (float)PlayerManager.getInstance().getPlayerSpeed());
		UnityEngine.Vector3 position2 = this.transform.position;
		position2.y = ((float)y3);
		this.transform.position = position2;
		this.transform.LookAt(target.position + new UnityEngine.Vector3((float)0, 0.5f + (float)((float)0.5f * (float)PlayerManager.getInstance().getPlayerSpeed()), (float)0));
	}

	public virtual void OnGUI()
	{
		// Alpha moves by fadeSpeed per second, clamped to 0..1; at 0.3 a full fade takes about 3.3
		// seconds. It moves once a frame, on the repaint event.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
			this.currentAlpha = (float)((float)this.currentAlpha + (float)((float)this.fadeDirection * (float)this.fadeSpeed * (float)UnityEngine.Time.deltaTime));
		this.currentAlpha = (float)UnityEngine.Mathf.Clamp01(((float)this.currentAlpha));
		this.mycolor.a = ((float)this.currentAlpha);
		UnityEngine.GUI.color = this.mycolor;
		// A depth of -1000 draws the fade on top of other GUI.
		UnityEngine.GUI.depth = drawDepth;
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)0, (float)0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), ((UnityEngine.Texture)this.fadeTexture));
	}

	public virtual void FadeIn()
	{
		this.currentAlpha = (float)1f;
		this.fadeDirection = (float)-1f;
	}

	public virtual void FadeOut()
	{
		this.currentAlpha = (float)0f;
		this.fadeDirection = (float)1f;
	}
}
