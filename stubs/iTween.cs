// Stand-in for the iTween tweening library: a small working replacement of moveTo that moves an
// object's x to the target over the given time, frame by frame. A newer tween on an object
// replaces the one it had.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float fromX, toX, duration, elapsed;

	public static void moveTo(GameObject target, Hashtable args)
	{
		iTween old = target.GetComponent<iTween>();
		if (old != null) Engine.Remove(old);
		iTween tween = target.AddComponent<iTween>();
		tween.fromX = target.transform.position.x;
		tween.toX = System.Convert.ToSingle(args["x"]);
		tween.duration = System.Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Vector3 position = transform.position;
		position.x = Mathf.Lerp(fromX, toX, elapsed / duration);
		transform.position = position;
		if (elapsed >= duration) Engine.Remove(this);
	}
}
