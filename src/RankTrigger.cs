/*
 * Each LateUpdate clears the X and Z rotation, so only the Y rotation remains; the trigger handler
 * takes no action.
 */
using UnityEngine;

[System.Serializable]
public class RankTrigger : MonoBehaviour {
	public int type ;
	public Transform parent ;
	private Transform _transform ;

	public virtual void Awake (){
		_transform = transform;
	}

	public virtual void OnTriggerEnter ( Collider collider  ){
		if( ( collider.transform.tag) ==  Constant.ENEMY_TRIGGER_TAG   )   {
		}
	}

	public virtual void Start (){
	}

	public virtual void LateUpdate (){
		var ang  = _transform.eulerAngles;
		ang.x = 0;
		ang.z = 0;
		_transform.eulerAngles = ang;
	}

	public virtual void Main (){
	}
}
