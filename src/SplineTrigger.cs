/*
 * Trigger volume under a SplineController: when an object with the player tag enters, flagIndex 0
 * starts the parent's spline and 1 stops it through SplineManager, and other values do nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SplineTrigger : UnityEngine.MonoBehaviour
{
	public int flagIndex;

	private SplineController _spline;

	public SplineTrigger() : base()
	{
	}

	public virtual void Awake()
	{
		this._spline = (SplineController)this.transform.parent.GetComponent(typeof(SplineController));
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == Constant.PLAYER_TAG)
		{
			if (flagIndex == 0)
			{
				SplineManager.getInstance().startSpline(this._spline);
			}
			else if (flagIndex == 1)
			{
				SplineManager.getInstance().stopSpline(this._spline);
			}
		}
	}
}
