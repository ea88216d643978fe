/*
 * Shows render texture t on this object's material every frame and in a 100-pixel GUI square.
 */
using UnityEngine;

[System.Serializable]

public class ShadowRender : MonoBehaviour {
	public RenderTexture t ;

	public virtual void Start (){
	}

	public virtual void Update (){
		renderer.material.mainTexture = t;
	}

	public virtual void OnGUI (){
		GUI.DrawTexture(new Rect(0, 0, 100, 100), t);
	}

	public virtual void Main (){
	}
}
