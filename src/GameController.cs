/// <summary>
/// Runs a race scene. Start copies the inspector mission settings into Constant, initializes the
/// player and guide-point managers, remembers the main camera, starts a reset and schedules UpdateS
/// every second. Each frame it refreshes both managers, handles the pause and reset keys, updates
/// the frame counter and eases the camera field of view. The UI is reached only through SendMessage
/// on the ui object.
/// </summary>
public class GameController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ui;
	private UnityEngine.GameObject _camera;
	private UnityEngine.Vector3 _camePostion;
	private UnityEngine.Quaternion _cameRotation;
	public MissionType missionType = MissionType.SPEED_MISSION;
	public int missionTarget;
	public int missionLap = 1;
	public static GameController instance;
	private int _resets;
	
	public void  Awake()
	{
		Utils.initNamePool();
		instance = this;
	}
	
	/// <summary>
	/// Riders stay paused for 3 s after the latest reset, while the UI counts in.
	/// </summary>
	public System.Collections.IEnumerator resetGame()
	{
		// Each call takes a new generation number. After the 3 s wait, only the call that is still
		// the latest unpauses. So two presses of R one second apart keep riders paused until 3 s
		// after the second press.
		int reset = ++_resets;
		PlayerManager.getInstance().isPause = true;
		resetCamera();
		PlayerManager.getInstance().reset();
		ui.SendMessage(@"resetGame");
		yield return new UnityEngine.WaitForSeconds(3);
		if (reset == _resets)
			PlayerManager.getInstance().isPause = false;
	}
	
	public System.Collections.IEnumerator missionComplete(bool win)
	{
		yield return new UnityEngine.WaitForSeconds(1);
		ui.SendMessage(@"missionComplete", win);
	}
	
	public void  Start()
	{
		// Maps the inspector enum to Constant's int codes. Any other value leaves MISSION_TYPE
		// unchanged.
		if (missionType == MissionType.SPEED_MISSION)
			Constant.MISSION_TYPE = Constant.SPEED_MISSION;
		else if (missionType == MissionType.RANK_MISSION)
			Constant.MISSION_TYPE = Constant.RANK_MISSION;
		else if (missionType == MissionType.PVP_MISSION)
			Constant.MISSION_TYPE = Constant.PVP_MISSION;
		else if (missionType == MissionType.NO_LIMIT_MISSION)
			Constant.MISSION_TYPE = Constant.NO_LIMIT_MISSION;
		Constant.missionTarget = missionTarget;
		Constant.TOTAL_ROUND = missionLap;
		PlayerManager.getInstance().init();
		GuidePointManager.getInstance().init();
		_camera = UnityEngine.GameObject.FindGameObjectWithTag(@"MainCamera");
		_camePostion = _camera.transform.position;
		_cameRotation = _camera.transform.rotation;
		StartCoroutine_Auto(resetGame());
		InvokeRepeating(@"UpdateS", 1, 1);
	}
	
	private void  resetCamera()
	{
		_camera.SendMessage(@"FadeIn");
	}
	
	public void  Update()
	{
		PlayerManager.getInstance().Fresh();
		GuidePointManager.getInstance().Fresh();
		checkStatus();
		Console.printFrame();
		// Moves the field of view 5% of the remaining gap toward 120 during N2O or 90 otherwise.
		// For example, the first step from 90 toward 120 gives 90 + 30 * 0.05 = 91.5.
		if (PlayerManager.getInstance().isN2OSpeed()) {
			((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView = ((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView + (120 - ((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView) * 0.05f;
		} else {
			((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView = ((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView + (90 - ((UnityEngine.Camera) _camera.GetComponent(typeof(UnityEngine.Camera))).fieldOfView) * 0.05f;
		}
	}
	
	private void  checkStatus()
	{
		// On Android the Escape key asks the UI to pause. Other platforms restart the race with R.
		switch (UnityEngine.Application.platform){
			case UnityEngine.RuntimePlatform.Android:
				if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
					ui.SendMessage(@"onPauseClick");
				}
				break;
			default:
				if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R)) {
					StartCoroutine_Auto(resetGame());
				}
				break;
		}
	}
	
	public void  UpdateS()
	{
		PlayerManager.getInstance().UpdateS();
	}
}
