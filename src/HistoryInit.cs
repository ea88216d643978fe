/*
 * Runs a sideways carousel over children named child_1 to child_count. Start calls initItem, which
 * lays the children out, writes count, spacing, start index and offsetIndex into Globe, and starts
 * changeSelect. The prev and next buttons and each child's Move component change
 * Globe.list_currentIndex, and changeSelect then refreshes the labels and restarts the stat-bar
 * animation that Update plays. Type 1 lists levels with best times, and type 2 lists cars with
 * prices. The selected coroutines wait 0.3 seconds before loading a scene or forwarding a pause
 * option to root.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class HistoryInit : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject root;

	/// <summary>
	/// Number of children, child_1 to child_count; initItem and changeSelect expect each of them to
	/// exist.
	/// </summary>
	public int count;

	public int start;

	public int offsetIndex;

	/// <summary>
	/// 1 for the level list and 2 for the car list; any other value shows no labels or bars.
	/// </summary>
	public int type;

	public UnityEngine.GameObject accFill;

	public UnityEngine.GameObject spdFill;

	public UnityEngine.GameObject ctlFill;

	private UnityEngine.AudioSource audioSource;

	private UnityScript.Lang.Array childArr;

	/// <summary>
	/// Progress of the bar animation from 0 to 1, reset by each changeSelect.
	/// </summary>
	private float tScale;

	private bool isScale;

	public HistoryInit() : base()
	{
		this.type = 1;
		this.childArr = new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		if (null == this.audioSource)
		{
			this.audioSource = (UnityEngine.AudioSource)this.gameObject.GetComponent(typeof(UnityEngine.AudioSource));
		}
	}

	public virtual void onPrevClick()
	{
		// The index stays at 0, but changeSelect still runs, so the bars animate again.
		if (Globe.list_currentIndex > 0)
		{
			Globe.list_currentIndex--;
		}
		this.StartCoroutine(this.changeSelect(Globe.list_currentIndex));
	}

	public virtual void onNextClick()
	{
		// Stops at the last item, count - 1.
		if (Globe.list_currentIndex < count - 1)
		{
			Globe.list_currentIndex++;
		}
		this.StartCoroutine(this.changeSelect(Globe.list_currentIndex));
	}

	public virtual System.Collections.IEnumerator selectedCar(int index)
	{
		yield return new UnityEngine.WaitForSeconds(0.3f);
		// Stores a 1-based car number: index 0 becomes car 1.
		Constant.selectCar = index + 1;
		GameDataManager.getInstance().LoadScene(Constant.MAIN_GAME_SCENE);
	}

	public virtual System.Collections.IEnumerator changeSelect(int i)
	{
		// Resetting tScale makes Update replay the stat bars from empty for the newly selected
		// car.
		this.tScale = 0f;
		this.isScale = true;
		if (this.type == 1)
		{
			if (UnityEngine.GameObject.Find("BestTime_Label"))
			{
				// A stored score of -1 means no best time, shown as dashes. The level is the
				// selected one, since a swipe passes the index of the item it started on.
				UnityEngine.GameObject.Find("BestTime_Label").SendMessage("setText", (GameDataManager.getInstance().getLevelScore(Globe.list_currentIndex + 1) != -1f ? Utils.timeToString(GameDataManager.getInstance().getLevelScore(Globe.list_currentIndex + 1)) : "--:--:--"));
			}
		}
		else if (this.type == 2)
		{
			yield return new UnityEngine.WaitForSeconds(0.3f);
			UnityEngine.GameObject go = null;
			int j = 0;
			// Only the current item shows its price label, and its Buy_bg also shows only while
			// that car is not owned.
			while (j < this.count)
			{
				go = this.gameObject.transform.Find("child_" + (j + 1)).gameObject;
				if (j == Globe.list_currentIndex)
				{
					go.transform.FindChild("Buy_bg").gameObject.SetActiveRecursively(!GameDataManager.getInstance().checkCarIsOwn(j));
					go.transform.FindChild("Price_Label").gameObject.SetActiveRecursively(true);
					if (GameDataManager.getInstance().checkCarIsOwn(j))
					{
						go.transform.FindChild("Price_Label").SendMessage("setText", Constant.OWN_EN);
					}
					else
					{
						// The price is element 3 of the car data, written after a dollar sign.
						go.transform.FindChild("Price_Label").SendMessage("setText", "$ " + GameDataManager.getInstance().getCarData(j)[3] + string.Empty);
					}
				}
				else
				{
					go.transform.FindChild("Buy_bg").gameObject.SetActiveRecursively(false);
					go.transform.FindChild("Price_Label").gameObject.SetActiveRecursively(false);
				}
				j++;
			}
		}
		UnityEngine.Debug.Log("////CarDataChange////");
		if (this.root.active)
		{
			this.root.SendMessage("changeSelect");
		}
	}

	public virtual void playSound()
	{
		if (this.audioSource != null)
		{
			this.audioSource.Play();
		}
	}

	public virtual System.Collections.IEnumerator selectedScene(int index)
	{
		yield return new UnityEngine.WaitForSeconds(0.3f);
		// Uses the shared index, not the argument: a current index of 2 selects level 3.
		Constant.selectLevel = Globe.list_currentIndex + 1;
		GameDataManager.getInstance().LoadScene(Constant.SELECT_CAR_SCENE);
	}

	public virtual System.Collections.IEnumerator selectedOption(int index)
	{
		yield return new UnityEngine.WaitForSeconds(0.3f);
		// 0 restarts, 1 resumes and 2 quits; any other value does nothing.
		if (index == 1)
		{
			this.root.SendMessage("onResumeClick");
		}
		else if (index == 0)
		{
			this.root.SendMessage("onRestartClick");
		}
		else if (index == 2)
		{
			this.root.SendMessage("onQuitClick");
		}
	}

	public virtual void Start()
	{
		this.initItem();
	}

	public virtual void initItem()
	{
		// Emptied first so that calling initItem again does not push the children twice.
		this.childArr.length = 0;
		UnityEngine.GameObject go = null;
		int i = 0;
		while (i < this.count)
		{
			go = this.gameObject.transform.Find("child_" + (i + 1)).gameObject;
			// Start spacing is 450 units, so child_3 begins at x 900; Move.Update then eases each
			// item to the 310 spacing set below.
			go.transform.localPosition = new UnityEngine.Vector3(i * 450, 0, 0);
			if (this.type == 1)
			{
				if (go.transform.FindChild("TimeLabel"))
				{
					go.transform.FindChild("TimeLabel").SendMessage("setText", (GameDataManager.getInstance().getLevelScore(i + 1) != -1f ? Utils.timeToString(GameDataManager.getInstance().getLevelScore(i + 1)) : "--:--:--"));
				}
			}
			else if (this.type == 2)
			{
				UnityEngine.Debug.Log(GameDataManager.getInstance().checkCarIsOwn(i));
			}
			childArr.Push(go);
			i++;
		}
		Globe.list_count = this.count;
		Globe.list_offset = 310;
		Globe.list_currentIndex = this.start;
		Globe.list_offsetIndex = this.offsetIndex;
		this.StartCoroutine(this.changeSelect(Globe.list_currentIndex));
	}

	public virtual void Update()
	{
		if (this.isScale)
		{
			// At 3 per second the bars fill in about a third of a second.
			this.tScale += 3f * UnityEngine.Time.deltaTime;
			if (!(this.tScale < 1f))
			{
				this.tScale = 1f;
			}
			if (this.type == 2)
			{
				string strPS = (string)RuntimeServices.Coerce(GameDataManager.getInstance().getCarData(Globe.list_currentIndex)[0], typeof(string));
				int num = UnityBuiltins.parseInt(strPS);
				// Each stat is on a scale of 0 to 7: a value of 5 gives a fill of about 0.71 once
				// tScale reaches 1.
				this.accFill.SendMessage("setFillValue", num / 7f * this.tScale);
				strPS = (string)RuntimeServices.Coerce(GameDataManager.getInstance().getCarData(Globe.list_currentIndex)[1], typeof(string));
				num = UnityBuiltins.parseInt(strPS);
				this.spdFill.SendMessage("setFillValue", num / 7f * this.tScale);
				strPS = (string)RuntimeServices.Coerce(GameDataManager.getInstance().getCarData(Globe.list_currentIndex)[2], typeof(string));
				num = UnityBuiltins.parseInt(strPS);
				this.ctlFill.SendMessage("setFillValue", num / 7f * this.tScale);
			}
			if (this.tScale == 1f)
			{
				this.isScale = false;
			}
		}
	}
}
