/*
 * One carousel item. Update eases its scale and position toward the layout set by
 * Globe.list_currentIndex and list_offset. A touch is read in steps: OnDrag takes the swipe
 * direction, OnPress steps the shared index and clears the flags, and OnClick plays a sound and
 * then steps toward this item, buys its car, or sends callbackFunc to the parent.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Move : UnityEngine.MonoBehaviour
{
	public string callbackFunc;

	public int index;

	private bool isTouch;

	private bool isRight;

	private bool isLeft;

	private bool isOnDrag;

	public Move() : base()
	{
		this.callbackFunc = string.Empty;
	}

	public virtual void OnDrag(UnityEngine.Vector2 delta)
	{
		// Only the first drag of a touch counts; if its x is within 0.35 of zero, the touch makes
		// no swipe.
		if (this.isTouch != true)
		{
			if (delta.x > 0.35f)
			{
				this.isRight = true;
				this.isOnDrag = true;
			}
			else if (delta.x < -0.35f)
			{
				this.isLeft = true;
				this.isOnDrag = true;
			}
			this.isTouch = true;
		}
	}

	public virtual void OnPress()
	{
		// A left swipe moves to the next item and a right swipe to the previous one, within 0 to
		// list_count - 1.
		if (Globe.list_currentIndex < Globe.list_count - 1 && this.isLeft == true)
		{
			Globe.list_currentIndex++;
			this.transform.parent.SendMessage("changeSelect", this.index);
		}
		if (Globe.list_currentIndex > 0 && this.isRight == true)
		{
			Globe.list_currentIndex--;
			this.transform.parent.SendMessage("changeSelect", this.index);
		}
		this.isTouch = false;
		this.isLeft = false;
		this.isRight = false;
	}

	public virtual void Start()
	{
		if (this.gameObject.transform.FindChild("Price_Label"))
		{
			this.gameObject.transform.FindChild("Price_Label").gameObject.SetActiveRecursively(false);
			this.gameObject.transform.FindChild("Buy_bg").gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void Update()
	{
		if (Globe.list_currentIndex != index)
		{
			this.transform.localScale = UnityEngine.Vector3.Lerp(this.transform.localScale, new UnityEngine.Vector3(0.8f, 0.8f, 1), UnityEngine.Time.deltaTime * 10);
		}
		else if (Globe.list_currentIndex == index)
		{
			this.transform.localScale = UnityEngine.Vector3.Lerp(this.transform.localScale, new UnityEngine.Vector3(1, 1, 1), UnityEngine.Time.deltaTime * 10);
		}
		// Target x is the item's offset from the current one: with current 2, index 3 and offset
		// 310, the item goes to x 310.
		this.transform.localPosition = UnityEngine.Vector3.Lerp(this.transform.localPosition, new UnityEngine.Vector3(-(Globe.list_currentIndex - index) * Globe.list_offset, 38.02216f, 0), UnityEngine.Time.deltaTime * 10);
	}

	public virtual void OnClick()
	{
		this.transform.parent.SendMessage("playSound");
		// Clicking a side item steps one place toward it, not straight to it. The click that ends
		// a swipe changes nothing.
		if (this.isOnDrag != true && Globe.list_currentIndex != index)
		{
			if (Globe.list_currentIndex > index)
			{
				Globe.list_currentIndex--;
			}
			else
			{
				Globe.list_currentIndex++;
			}
			this.transform.parent.SendMessage("changeSelect", this.index);
		}
		else if (this.isOnDrag != true)
		{
			// A centered, unowned car in a type 2 list is bought, and the labels refresh only if
			// buyCar returns true.
			if (((HistoryInit)this.transform.parent.GetComponent(typeof(HistoryInit))).type == 2 && !GameDataManager.getInstance().checkCarIsOwn(this.index))
			{
				if (GameDataManager.getInstance().buyCar(this.index) == true)
				{
					this.transform.parent.SendMessage("changeSelect", this.index);
				}
			}
			else
			{
				this.transform.parent.SendMessage(this.callbackFunc, this.index);
			}
		}
		else
		{
			this.isOnDrag = false;
		}
	}
}
