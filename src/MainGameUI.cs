/*
 * Drives the in-race heads-up display. Each frame it pushes nitro fill, the timer and speed into
 * labels through SendMessage, once a second it refreshes lap, rank and the wrong-way sprite, and
 * on repaint it draws a minimap with one dot per racer. Button handlers pass input to
 * PlayerManager and switch between the main, pause and result panels by sliding them; _curPanel
 * records which panel is showing, and each transition hides the previous one. resetGame shows the
 * main panel and then runs the start-light countdown, which sets _start and brings up the control
 * hints; missionComplete fills the ranking table and pays coin awards.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MainGameUI : MonoBehaviour
{
	public AudioSource lightSnd;
	public AudioSource lightGo;
	public GameObject game;
	public GameObject mainPanel, pausePanel, resaultPanel;
	public GameObject filledSpriteObj;
	public GameObject timeLabel;
	public GameObject lapLabel;
	public GameObject posLabel;
	public GameObject speedLabel;
	public GameObject wayDirectionSp;
	public GameObject dSpeedTip;
	public GameObject nSpeedTip;
	public Texture sMapTexture;
	public Texture pPTexture;
	public Texture ePTexture;
	public GameObject player;
	public GameObject tipsAni;

	private GameObject _startLight_1;
	private GameObject _startLight_2;
	private GameObject _startLight_3;
	private GameObject _curPanel;
	/// <summary>
	/// Assigned in Awake, so it refers to the last MainGameUI that woke.
	/// </summary>
	[NonSerialized]static public MainGameUI instance;
	/// <summary>
	/// Racers drawn on the minimap: every Enemy-tagged object followed by the Player-tagged one,
	/// gathered once in Awake.
	/// </summary>
	private UnityScript.Lang.Array _allMotor;
	/// <summary>
	/// False during the countdown and after missionComplete, true once the start lights go out.
	/// </summary>
	private bool _start;
	/// <summary>
	/// Whole seconds counted by UpdateS; the nitro hint waits for this to reach 13.
	/// </summary>
	private int _seconds;
	private bool _isDTips;
	private bool _isNTips;
	
	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
		instance = this;
		// UpdateS runs once a second from one second after load, so _seconds counts whole seconds
		// of scene time.
		InvokeRepeating("UpdateS",1,1);
		_allMotor = new UnityScript.Lang.Array();
		GameObject[] temp = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject g in temp)
		{
			_allMotor.push(g);
		}
		// The player is appended after all enemies, so its dot is drawn over any enemy dot at the
		// same spot.
		_allMotor.push(GameObject.FindGameObjectWithTag("Player"));
	}
	
	public virtual void OnGUI()
	{
		// While paused the minimap is not drawn at all.
		if(PlayerManager.getInstance().isPause) return;
		// OnGUI also runs for layout and input events; drawing only on Repaint keeps the textures
		// from being drawn more than once per frame.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			// Each level has its own map size and its own mapping from world position to map
			// pixels: world z moves the dot right and world x moves it down. For level 1 on a
			// screen 800 wide, a racer at z = 100, x = 40 is drawn at 400 - 116.5 + 25 + 65 =
			// 373.5 across and 40 * 0.25 + 10 = 20 down.
			if (Constant.selectLevel == 1)
			{
				Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f,10,242,84),sMapTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
				foreach(GameObject g in _allMotor)
				{
					// Every entry must carry a PlayerController; the human racer gets the
					// pPTexture dot and AI racers get the ePTexture dot.
					if(!g.GetComponent<PlayerController>().isAI)
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.25f + 65,g.transform.position.x * 0.25f + 10,6,6),pPTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}else
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.25f + 65,g.transform.position.x * 0.25f + 10,6,6),ePTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}
				}
			}else if (Constant.selectLevel == 2)
			{
				// Levels 2 and 3 use a taller 242 by 153 map and a 0.18 scale, and differ only in
				// the offsets added to the dot position.
				Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f,10,242,153),sMapTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
				foreach(GameObject g in _allMotor)
				{
					if(!g.GetComponent<PlayerController>().isAI)
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.18f + 87,g.transform.position.x * 0.18f + 79,6,6),pPTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}else
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.18f + 87,g.transform.position.x * 0.18f + 79,6,6),ePTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}
				}
			}else if (Constant.selectLevel == 3)
			{
				Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f,10,242,153),sMapTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
				foreach(GameObject g in _allMotor)
				{
					if(!g.GetComponent<PlayerController>().isAI)
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.18f + 152,g.transform.position.x * 0.18f + 18,6,6),pPTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}else
					{
						Graphics.DrawTexture(new Rect(Screen.width * 0.5f - 116.5f + g.transform.position.z * 0.18f + 152,g.transform.position.x * 0.18f + 18,6,6),ePTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
					}
				}
			}
		}
	}
	
	public virtual void lastLap()
	{
		Debug.Log("最后一圈");
		// Shows the final-lap banner and plays its TipAni clip at 70% speed; showMainPanel hides
		// it again.
		tipsAni.SetActiveRecursively(true);
		tipsAni.animation["TipAni"].speed = 0.7f;
		tipsAni.animation.Play();		
	}
	
	int getCoin()
	{
		return PlayerPrefs.GetInt("Coin",0);
	}
	
	void setCoin(int v)
	{
		// Adds v to the stored coin total rather than replacing it; a missing key counts as 0.
		PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin",0) + v);
	}
	
	public virtual void missionComplete(bool isWin)
	{
		// Clears the race flag first, then starts the slide to the result panel while the table
		// below is filled in the same frame.
		_start = false;
		StartCoroutine_Auto(showResultPanel());
		// Row order follows the list from PlayerManager, so index ti is treated as finishing place
		// ti + 1.
		UnityScript.Lang.Array players = PlayerManager.getInstance().getPlayers();
		Transform player;
		GameObject listInfoP;
		// The table has five rows, RankList_1 to RankList_5, found by name; racers beyond five are
		// left out.
		int i = Mathf.Min(players.length, 5);
		for(int ti = 0; ti < i; ti++)
		{
			listInfoP = GameObject.Find("RankList_" + (ti + 1));
			player = players[ti] as Transform;
			// A null entry leaves its row unchanged.
			if(player == null)
			{
				continue;
			}
			listInfoP.transform.FindChild("Rank_Label").SendMessage("setText",(ti + 1) + string.Empty);
			// The human's name turns green on a win and red on a loss; AI names are white.
			if((!player.GetComponent<PlayerController>().isAI))
			{
				if(isWin)
				{
					listInfoP.transform.Find("Name_Label").SendMessage("setColor",Color.green);
				}
				else
				{
					listInfoP.transform.Find("Name_Label").SendMessage("setColor",Color.red);
				}
			}
			else
			{
				listInfoP.transform.Find("Name_Label").SendMessage("setColor",Color.white);
			}
			listInfoP.transform.FindChild("Name_Label").SendMessage("setText",player.GetComponent<PlayerController>().myName);
			// Finishers show their real time. The first three places earn 500, 300 and 100, and
			// only the human's award is added to the stored coins.
			if(player.GetComponent<PlayerController>().isComplete())
			{
				listInfoP.transform.FindChild("Time_Label").SendMessage("setText",player.GetComponent<PlayerController>().getAllCostTime("String"));
				if(ti <= 2)
				{
					if(ti == 0)
					{
						listInfoP.transform.FindChild("Award_Label").SendMessage("setText","$ 500");
						if((!player.GetComponent<PlayerController>().isAI))	setCoin(500);
					}
					if(ti == 1)
					{
						listInfoP.transform.FindChild("Award_Label").SendMessage("setText","$ 300");
						if((!player.GetComponent<PlayerController>().isAI)) setCoin(300);
					}
					if(ti == 2)
					{
						listInfoP.transform.FindChild("Award_Label").SendMessage("setText","$ 100");
						if((!player.GetComponent<PlayerController>().isAI)) setCoin(100);
					}
				}
			}
			else
			{
				// Racers still on track get an estimated time: the value from getPlayerCostTime,
				// plus a random fraction below 1, plus 2 to 4 seconds per row index, because the
				// int overload of Random.Range excludes 5. With 90, 0.4 and a step of 3 at row 3,
				// that is 90.4 + 9 = 99.4.
				float tempTime = (float)PlayerManager.getInstance().getPlayerCostTime("int");
				tempTime +=  UnityEngine.Random.Range(0,(float)1);
				string p = Utils.timeToString(tempTime + UnityEngine.Random.Range(2,5) * ti);
				// A human who has not finished keeps whatever time and award text the row already
				// had.
				if((!player.GetComponent<PlayerController>().isAI))
				{
					continue;
				}
				listInfoP.transform.FindChild("Award_Label").SendMessage("setText","$ 0");
				listInfoP.transform.FindChild("Time_Label").SendMessage("setText",p + string.Empty);
			}
		}
		Adunion4Unity.Instance.showInterstitialAd("gamepause");
	}
	
	/// <summary>
	/// Runs the start countdown, about four seconds long. All three lights show the idle sprite for
	/// 0.5 s, then light one, two and three a second apart with a beep each, switch together to the
	/// go sprite with the go sound, and hide 0.5 s later. The _startLight references must already
	/// be set; resetGame does this by starting showMainPanel first, which assigns them before its
	/// first yield.
	/// </summary>
	IEnumerator readyLight()
	{
		_start = false;
		_startLight_1.SetActiveRecursively(true);
		_startLight_2.SetActiveRecursively(true);
		_startLight_3.SetActiveRecursively(true);
		_startLight_1.SendMessage("setSpriteName","startLight_0");
		_startLight_2.SendMessage("setSpriteName","startLight_0");
		_startLight_3.SendMessage("setSpriteName","startLight_0");
		yield return new WaitForSeconds(0.5f);
		lightSnd.Play();
		_startLight_1.SendMessage("setSpriteName","startLight_1");
		_startLight_2.SendMessage("setSpriteName","startLight_0");
		_startLight_3.SendMessage("setSpriteName","startLight_0");
		yield return new WaitForSeconds(1);
		// Stopping before Play restarts the beep from its beginning for each light.
		lightSnd.Stop();
		lightSnd.Play();
		_startLight_1.SendMessage("setSpriteName","startLight_1");
		_startLight_2.SendMessage("setSpriteName","startLight_1");
		_startLight_3.SendMessage("setSpriteName","startLight_0");
		yield return new WaitForSeconds(1);
		lightSnd.Stop();
		lightSnd.Play();
		_startLight_1.SendMessage("setSpriteName","startLight_1");
		_startLight_2.SendMessage("setSpriteName","startLight_1");
		_startLight_3.SendMessage("setSpriteName","startLight_1");
		yield return new WaitForSeconds(1);
		lightSnd.Stop();
		lightGo.Play();
		_startLight_1.SendMessage("setSpriteName","startLight_2");
		_startLight_2.SendMessage("setSpriteName","startLight_2");
		_startLight_3.SendMessage("setSpriteName","startLight_2");
		yield return new WaitForSeconds(0.5f);
		_startLight_1.active = false;
		_startLight_2.active = false;
		_startLight_3.active = false;
		// The hints and the _start flag only come after the lights are hidden.
		showDefaultTips();
		_start = true;
	}
	
	/// <summary>
	/// Called once a second. The nitro hint appears at exactly the 13th tick, and the wrong-way
	/// sprite shows whenever getPlayerDirection returns false. Lap and rank labels are refreshed
	/// here rather than every frame, and only while they are active.
	/// </summary>
	public virtual void UpdateS ()
	{_seconds ++;
		if(_seconds == 13)	showN2OTips();
		wayDirectionSp.active = !PlayerManager.getInstance().getPlayerDirection();
		if(lapLabel.active) lapLabel.SendMessage("setText",PlayerManager.getInstance().getPlayerLap() + string.Empty);
		if(posLabel.active) posLabel.SendMessage("setText",PlayerManager.getInstance().getPlayerRank() + string.Empty);
	}
	
	public virtual void Update ()
	{
		// The nitro gauge updates every frame while it is active.
		if(filledSpriteObj.active) filledSpriteObj.SendMessage("setFillValue",PlayerManager.getInstance().getN2O());
		// In a speed mission the label counts down the time left, missionTarget minus elapsed
		// time; otherwise it shows elapsed time.
		if(Constant.MISSION_TYPE == Constant.SPEED_MISSION)
		{
			if(timeLabel.active) timeLabel.SendMessage("setText",Utils.timeToString(Constant.missionTarget - PlayerManager.getInstance().getCurTime()));
		}else{
			if(timeLabel.active) timeLabel.SendMessage("setText",Utils.timeToString(PlayerManager.getInstance().getCurTime()));
		}
		// No-limit missions leave the speed label untouched.
		if(Constant.MISSION_TYPE == Constant.NO_LIMIT_MISSION) return;
		if(speedLabel.active) speedLabel.SendMessage("setText",PlayerManager.getInstance().getPlayerSpeedToKm()+string.Empty);
	}
	
	public virtual void onAgainClick ()
	{
		game.SendMessage("resetGame");
	}
	
	public virtual void resetGame()
	{
		// showMainPanel runs up to its first yield at once, finding the start lights and placing
		// the main panel at x = 1000. The lines below then park the pause and result panels at
		// -3500 and put the main panel back at x = 0.
		StartCoroutine_Auto(showMainPanel());
		Vector3 pausePos = pausePanel.transform.localPosition;
		pausePos.x = -3500;
		pausePanel.transform.localPosition = pausePos;
		Vector3 resultPos = resaultPanel.transform.localPosition;
		resultPos.x = -3500;
		resaultPanel.transform.localPosition = resultPos;
		Vector3 mainPos = mainPanel.transform.localPosition;
		mainPos.x = 0;
		mainPanel.transform.localPosition = mainPos;
		wayDirectionSp.active = false;
		// The countdown starts last, after the start-light references exist.
		StartCoroutine_Auto(readyLight());
	}
	
	public virtual void showDefaultTips()
	{
		// Once accelerate has been pressed, the default hint never shows again, because this class
		// never clears _isacc.
		if(_isacc)return ;
		dSpeedTip.SetActiveRecursively(true);
		_isDTips = true;
	}
	
	public virtual void showN2OTips()
	{
		// The nitro hint replaces the default hint, and it is skipped after a counted nitro press.
		if(dSpeedTip.active)
		dSpeedTip.SetActiveRecursively(false);
		if(_isN2O)return ;
		nSpeedTip.SetActiveRecursively(true);
		_isNTips = true;
	}
	
	public virtual void onBackClick()
	{
		GameDataManager.getInstance().LoadScene(Constant.SELECT_MODEL_SCENE);
	}
	bool _isacc;
	bool _isN2O;
	public virtual void onAccPress ()
	{
		PlayerManager.getInstance().onAccPress();
		_isacc = true;
		dSpeedTip.SetActiveRecursively(false);
	}
	
	public virtual void onAccOver ()
	{
		PlayerManager.getInstance().onAccOver();
	}
	
	public virtual void onRestartClick ()
	{
		StartCoroutine_Auto(showMainPanel());
		PlayerManager.getInstance().onRestartClick();
	}
	
	public virtual void onPauseClick ()
	{
		// A second click while already paused does nothing, so the pause slide and the ad happen
		// once per pause.
		if(PlayerManager.getInstance().isPause) return;
		StartCoroutine_Auto(showPausePanel());
		PlayerManager.getInstance().onPauseClick();
		Adunion4Unity.Instance.showInterstitialAd("gamepause");
	}
	
	public virtual void onResumeClick ()
	{
		StartCoroutine_Auto(showMainPanel());
		PlayerManager.getInstance().onResumeClick();
	}
	
	public virtual void onBreakPress ()
	{
		PlayerManager.getInstance().onBreakPress();
	}
	
	public virtual void onN2OPress ()
	{
		PlayerManager.getInstance().onN2OPress();
		// Presses before the 13-second mark still reach PlayerManager but are not counted here, so
		// the nitro hint still appears at 13 s.
		if(_seconds < 13) return;
		_isN2O = true;
		nSpeedTip.SetActiveRecursively(false);
	}

	public virtual void onN2OOver ()
	{
		PlayerManager.getInstance().onN2OOver();
	}
	
	public virtual void onBreakOver ()
	{
		PlayerManager.getInstance().onBreakOver();
	}
	
	public virtual void onQuitClick ()
	{
		GameDataManager.getInstance().LoadScene(Constant.START_SCENE);
	}
	
	/// <summary>
	/// Slides the result panel in from x = 1000 to 0 while the current panel slides to -3500, both
	/// over 0.5 s. It then deactivates the old panel and makes the result panel current. _curPanel
	/// must already be set, which happens once the first showMainPanel finishes.
	/// </summary>
	IEnumerator showResultPanel()
	{
		resaultPanel.SetActiveRecursively(true);
		Vector3 pos = resaultPanel.transform.localPosition;
		pos.x = 1000;
		resaultPanel.transform.localPosition = pos;
		iTween.moveTo(resaultPanel,new Hashtable { { "x", 0 }, { "time", 0.5f } });
		iTween.moveTo(_curPanel,new Hashtable { { "x", -3500 }, { "time", 0.5f } });
		yield return new WaitForSeconds(0.5f);
		_curPanel.SetActiveRecursively(false);
		_curPanel = resaultPanel;
	}
	
	/// <summary>
	/// Also finds the start lights fresh and hides them along with all hints, since readyLight
	/// depends on these references. _curPanel may be null on the first call, so it is checked, and
	/// when it is already the main panel, that panel stays shown.
	/// </summary>
	IEnumerator showMainPanel()
	{
		mainPanel.SetActiveRecursively(true);
		_startLight_1 = GameObject.Find("StartLight_1");
		_startLight_2 = GameObject.Find("StartLight_2");
		_startLight_3 = GameObject.Find("StartLight_3");
		_startLight_1.active = false;
		_startLight_2.active = false;
		_startLight_3.active = false;
		dSpeedTip.SetActiveRecursively(false);
		nSpeedTip.SetActiveRecursively(false);
		tipsAni.SetActiveRecursively(false);
		// The incoming panel starts off to the right at x = 1000 so the tween slides it into
		// place.
		Vector3 pos = mainPanel.transform.localPosition;
		pos.x = 1000;
		mainPanel.transform.localPosition = pos;
		iTween.moveTo(mainPanel,new Hashtable { { "x", 0 }, { "time", 0.5f } });
		// With no current panel, or with the main panel already current, only the main panel
		// moves.
		if(_curPanel && _curPanel != mainPanel)
		iTween.moveTo(_curPanel,new Hashtable { { "x", -3500 }, { "time", 0.5f } });
		yield return new WaitForSeconds(0.5f);
		// Deactivation waits for the 0.5 s tween, so the outgoing panel is seen sliding away.
		if(_curPanel && _curPanel != mainPanel && _curPanel.active) _curPanel.SetActiveRecursively(false);
		_curPanel = mainPanel;
	}
	
	/// <summary>
	/// Same slide as showResultPanel, with the pause panel coming in.
	/// </summary>
	IEnumerator showPausePanel()
	{
		pausePanel.SetActiveRecursively(true);
		Vector3 pos = pausePanel.transform.localPosition;
		pos.x = 1000;
		pausePanel.transform.localPosition = pos;
		iTween.moveTo(pausePanel,new Hashtable { { "x", 0 }, { "time", 0.5f } });
		iTween.moveTo(_curPanel,new Hashtable { { "x", -3500 }, { "time", 0.5f } });
		yield return new WaitForSeconds(0.5f);
		_curPanel.SetActiveRecursively(false);
		_curPanel = pausePanel;
	}
}
