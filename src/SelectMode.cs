/*
 * Shows the stored coin total when the mode screen starts. Back returns to the start scene, mode 1
 * opens scene selection, and mode 2 only logs.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectMode : MonoBehaviour
{
	public GameObject coinLabel;

	public virtual void Start ()
	{
		coinLabel.SendMessage("setText",PlayerPrefs.GetInt("Coin") +string.Empty);
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void onBackClick ()
	{
		Debug.Log("onBackClick");
		GameDataManager.getInstance().LoadScene(Constant.START_SCENE);
	}
	
	public virtual void model1Click ()
	{
		Debug.Log("selectMode1");
		GameDataManager.getInstance().LoadScene(Constant.SELECT_SCENE_SCENE);
	}
	
	public virtual void model2Click ()
	{
		Debug.Log("selectMode2");
	}
}
