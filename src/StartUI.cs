/*
 * Runs the title screen. On wake it requests an interstitial and a banner ad. Start goes to mode
 * selection, rate and more open external links, and quit shows an ad followed by an exit
 * confirmation whose accept button quits the game.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class StartUI : MonoBehaviour
{
	public AsyncOperation async;
	public GameObject exitConfirm;
	
	public virtual void Awake ()
	{
		Adunion4Unity.Instance.showInterstitialAd("gamestart");
		Adunion4Unity.Instance.showBannerAd(7);
	}
	
	public virtual void onStartClick ()
	{
		GameDataManager.getInstance().LoadScene(Constant.SELECT_MODEL_SCENE);
	}
	
	IEnumerator loadScene()
	{
		async  = Application.LoadLevelAsync("GameScene_1");
		yield return async;
	}
	
	public virtual void Update ()
	{
		// async is set only by loadScene. Until then Update does nothing; afterwards it prints
		// progress as a percent, so 0.45 prints 45.
		if(null == async) return;
		if(!async.isDone)
		{
			float p = async.progress;
			print(p*100);
		}
	}
	
	public virtual void onRateClick ()
	{
		Adunion4Unity.Instance.linkTo("gamescore");
	}
	
	public virtual void onMoreClick ()
	{
		Debug.Log("moreGame");
		Adunion4Unity.Instance.linkTo("moregame");
	}
	
	public virtual void onQuitClick ()
	{
		
		Adunion4Unity.Instance.showInterstitialAd("gameexit");
		showExitConfirm();
	}
	
	public virtual void closeConfirm ()
	{
		exitConfirm.SetActiveRecursively(false);
	}
	
	void showExitConfirm()
	{
		exitConfirm.SetActiveRecursively(true);
	}
	
	public virtual void sureExit ()
	{
		Debug.Log("quitGame");
		GameDataManager.getInstance().QuitGame();
	}
}
