/*
 * Rolls the object around Z from steering input. The car queries get fixed answers: direction
 * true, round and rank 1, and a cost time of 0. Its timing comes from PlayerManager.
 */
using UnityEngine;

[System.Serializable]

public class SimpleController : MonoBehaviour {
	private Transform _transform ;
	private int _life ;
	private float _costTime ;
	public float power ;
	
	private float h  = 0;

	public virtual void Awake (){
		_transform = transform;
	}

	public virtual void OnTriggerEnter ( Collider collider  ){
		Debug.Log(collider.name);
	}

	/// <summary>
	/// On Android, steering is the device's Y tilt negated; elsewhere it is the Horizontal axis.
	/// Full input of 1 gives a 45-degree roll, set outright rather than accumulated.
	/// </summary>
	public virtual void Update (){
		if( (Application.platform) ==  RuntimePlatform.Android   )   {
			h =  -Input.acceleration.y;
		}else{
			h = Input.GetAxis("Horizontal");
		}
		
		var ang = _transform.eulerAngles;
		ang.z = h*45;
		_transform.eulerAngles = ang;
	}

	public virtual bool getDirection (){
		return true;
	}

	public virtual int curRound (){
		return 1;
	}

	public virtual int curRank (){
		return 1;
	}

	public virtual float getCostTime (){
		return 0;
	}
	
	public virtual void playIdleAni (){
	}

	public virtual void playStopAni (){
	}

	public virtual void stopFire (){
	}

	public virtual void playFire (){
	}

	public virtual bool isComplete (){
		return false;
	}

	/// <summary>
	/// Because isComplete here returns false, the cost time is taken from PlayerManager's timer.
	/// Passing "String" returns Utils.timeToString of it; any other value returns the raw float.
	/// </summary>
	public virtual System.Object getAllCostTime ( System.Object v  ){
		if( !isComplete () )  {
			_costTime = PlayerManager.getInstance().getCurTime();
		}
		return object.Equals( v ,  "String" )   ? (object)Utils.timeToString(_costTime) : _costTime;
	}

	public virtual void Main (){
	}
}
