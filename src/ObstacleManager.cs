/*
 * Awake publishes the component as the static instance; CObject pairs a position with an index.
 */
using UnityEngine;

[System.Serializable]

public class ObstacleManager : MonoBehaviour {
	[System.NonSerialized]
	public static  ObstacleManager instance ;

	public virtual void Awake (){
		instance = this;
	}

	public virtual void Start (){
	}

	public virtual void Update (){
	}

	public virtual void Main (){
	}
}

[System.Serializable]
class CObject {
	public Vector3 point ;
	public int index ;
}
