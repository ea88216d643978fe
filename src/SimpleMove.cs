/*
 * Moves the object along world Z by speed (0.5 unless set) each frame, so the distance covered per
 * second scales with frame rate.
 */
using UnityEngine;

[System.Serializable]

public class SimpleMove : MonoBehaviour {
	private Transform _transform ;
	public float speed  ;
	
	public SimpleMove (){
		speed = 0.5f;
	}

	public virtual void Awake (){
		_transform = transform;
	}

	public virtual void Start (){
	}

	public virtual void Update (){
		var v = transform.position.z + speed;
		var pos = transform.position;
		
		pos.z = v;
		transform.position = pos;
	}

	public virtual void Main (){
	}
}
