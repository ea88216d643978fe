/*
 * A single lazily created instance follows one active spline at a time. startSpline resets the
 * elapsed time, and each Fresh adds the frame delta before sampling the spline's position and
 * rotation. While no spline is active, Fresh reports zero and identity. stopSpline clears only the
 * spline that is current.
 */
using UnityEngine;

[System.Serializable]
public class SplineManager {
	private GameObject _player ;
	private double _curTime ;
	private SplineController _curSpline ;
	public Vector3 linePosition ;
	public Quaternion lineRotation ;
	[System.NonSerialized]
	private static  SplineManager _instance ;

	public virtual  void init (){
		_player  = GameObject.Find("Hero");
	}

	/// <summary>
	/// Replaces any active spline and restarts sampling from time 0.
	/// </summary>
	public virtual  void startSpline ( SplineController  cur  ){
		_curSpline = cur;
		_curTime = 0;
		_curSpline.Setup(false);
	}

	public virtual  void stopSpline ( SplineController  cur  ){
		if( _curSpline ==  cur )   {
			_curSpline = null;
		}
	}

	public virtual  void Fresh (){
		if( null ==  _curSpline )   {
			linePosition = Vector3.zero;
			lineRotation = Quaternion.identity;
		}else{
			_curTime += Time.deltaTime;
			linePosition = _curSpline.getPointAtTime((float)_curTime);
			lineRotation = _curSpline.GetQuaternionAtTime((float)_curTime);
		}
	}

	public static  SplineManager getInstance (){
		if( null ==  _instance )   {
			_instance  = new SplineManager();
		}
		return _instance ;
	}
}
