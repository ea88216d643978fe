/*
 * Shows the stored coin total on its label at start and sends back clicks to mode selection. The
 * coin text is set the same way as on the car screen.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectSceneUI : MonoBehaviour
{
	public GameObject panel;
	public GameObject staticPanel;
	public GameObject coinLabel;
	private int _curIndex;
	
	
	public virtual void Awake ()
	{
		sortLevel();
	}
	
	public virtual void changeSelect ()
	{
		coinLabel.SendMessage("setText",PlayerPrefs.GetInt("Coin") + string.Empty);
	}
	
	public virtual void onBackClick ()
	{
		GameDataManager.getInstance().LoadScene(Constant.SELECT_MODEL_SCENE);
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
