/*
 * Shows the stored coin total on a label at start, reading Coin from PlayerPrefs with 0 when
 * unset, and sends back clicks to the scene selection screen.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectCarUI : MonoBehaviour
{
	public GameObject panel;
	public GameObject staticPanel;
	public GameObject coinLabel;
	private int _curIndex;
	
	public virtual void Awake ()
	{
		sortLevel();
	}
	
	public virtual void onBackClick ()
	{
		GameDataManager.getInstance().LoadScene(Constant.SELECT_SCENE_SCENE);
	}
	
	public virtual void changeSelect ()
	{
		coinLabel.SendMessage("setText",PlayerPrefs.GetInt("Coin") + string.Empty);
	}
	
	void sortLevel()
	{
		
	}
	
	public virtual void Start ()
	{
		changeSelect();
	}
	
	public virtual void Update ()
	{
		
	}
}
