/// <summary>
/// Writes debug text to the GUIText of the scene object named Debug, if that object exists.
/// printFrame averages timeScale/deltaTime over windows of about half a second and shows the result
/// with two decimals. It returns that average only on the call that closes a window, and 0 on every
/// other call.
/// </summary>
public class Console : UnityEngine.MonoBehaviour
{
	private static float accum;
	private static double frames;
	private static float timeleft;
	public static void  print(string log)
	{
		if (UnityEngine.GameObject.Find(@"Debug") != null) {
			UnityEngine.GameObject.Find(@"Debug").guiText.text = log;
		}
	}
	
	public static double printFrame()
	{
		double fps = 0;
		timeleft -= UnityEngine.Time.deltaTime;
		accum += (UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime);
		frames += 1;
		if (!(timeleft > 0)) {
			fps = accum / frames;
			if (UnityEngine.GameObject.Find(@"Debug") != null) {
				UnityEngine.GameObject.Find(@"Debug").guiText.text = string.Empty + fps.ToString(@"f2");
			}
			timeleft = 0.5f;
			accum = 0;
			frames = 0;
		}
		return fps;
	}
}
