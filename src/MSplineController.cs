/// <summary>
/// Once start() has been called, moves and rotates its object along the spline each frame, sampling
/// it at the time elapsed since then. Before that, Update does nothing and time does not
/// accumulate.
/// </summary>
public class MSplineController : UnityEngine.MonoBehaviour
{
	public SplineController _splineController;
	private double _curTime;
	private UnityEngine.Transform _transform;
	private bool _isStart = false;
	
	public void  Awake()
	{
		_transform = gameObject.transform;
	}
	
	public void  Start()
	{
	}
	
	public void  start()
	{
		_isStart = true;
	}
	
	public void  Update()
	{
		if (!_isStart)
			return ;
		_curTime += UnityEngine.Time.deltaTime;
		_transform.position = _splineController.getPointAtTime((float) _curTime);
		_transform.rotation = _splineController.GetQuaternionAtTime((float) _curTime);
	}
}
