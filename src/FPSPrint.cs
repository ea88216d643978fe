/*
 * Each frame, Update calls Console.printFrame; the Escape check takes no action.
 */
using UnityEngine;

[System.Serializable]

public class FPSPrint : MonoBehaviour {
	public virtual void Start (){
	}

	public virtual void Update (){
		Console.printFrame();
		if( Input.GetKeyDown(KeyCode.Escape) ){
		}
	}

	public virtual void Main (){
	}
}
