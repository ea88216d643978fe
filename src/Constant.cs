/// <summary>
/// Holds process-wide static values shared by the scripts. These are tag strings compared against
/// object tags, state and mission codes, scene names, language prefixes and English/Chinese labels.
/// Several fields are mutable and change at runtime. GameController.Start writes MISSION_TYPE,
/// missionTarget and TOTAL_ROUND from its inspector values. PlayerController reads selectCar to
/// pick a texture and to add power. Fields without an initializer start at 0, so State_Pause,
/// MISSION_TYPE, missionTarget and TOTAL_ROUND read 0 until assigned.
/// </summary>
public class Constant : UnityEngine.MonoBehaviour
{
	public static string ROAD_TAG = "Road";
	public static string PLAYER_TAG = "Player";
	public static string ENEMY_TAG = "Enemy";
	public static string MISSION_TAG = "MissionTag";
	public static string ENEMY_TRIGGER_TAG = "EnemyTrigger";
	public static string WALL_TAG = "Wall";
	public static string POS_TAG = "Pos";
	public static string OBSTACLE_TAG = "Obstacle";
	public static int State_Normal = 1;
	public static int State_Gameover = 2;
	public static int State_Ready = 3;
	public static int MaxSpeed = 320;
	public static string START_SCENE = "StartScene";
	public static string SELECT_SCENE_SCENE = "SelectScene";
	public static string SELECT_MODEL_SCENE = "SelectModel";
	public static string SELECT_CAR_SCENE = "NewSelectCar";
	public static string MAIN_GAME_SCENE = "GameScene_";
	public static int selectLevel = 1;
	public static int selectCar = 1;
	public static int RANK_MISSION = 2;
	public static int SPEED_MISSION = 1;
	public static int PVP_MISSION = 3;
	public static int NO_LIMIT_MISSION = 4;
	public static int PLAYER_SPEED = 40;
	public static string ENGLISH = "en/";
	public static string CHINESE = "zh/";
	public static string CUR_LANGUAGE = ENGLISH;
	public static string OWN_EN = "OWNED";
	public static string OWN_CH = "已拥有";
	public static string FAULT_CH = "失败";
	public static string FAULT_EN = "Fault";
	public static string WIN_CH = "完成";
	public static string WIN_EN = "Complete";
	public static string TIME_OUT_CH = "超时";
	public static string TIME_OUT_EN = "Time Out";
	public static int State_Pause;
	public static int MISSION_TYPE;
	public static int missionTarget;
	public static int TOTAL_ROUND;
}
