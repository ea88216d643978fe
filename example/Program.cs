using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the scripts. It registers the scene builder, loads the
/// title screen, runs frames and takes typed commands, one a line, from standard input:
///   send OBJECT METHOD [ARG]   a message to a named object (ARG: int, float, bool, x,y or text)
///   key NAME down|up           hold or release a key or button (UpArrow, Escape, R, Jump)
///   axis NAME VALUE            set an axis (Horizontal)
///   tilt X Y Z                 set the tilt
///   touch N                    set the touch count
///   platform android|desktop
///   wait SECONDS               run frames of 1/60 s
///   show                       the scene, its active objects, the riders and the GUI draws
///   quit
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.echo = true;
		Start();
		string line;
		while (!Engine.quit && (line = System.Console.In.ReadLine()) != null)
			System.Console.Write(Run(line));
	}

	/// <summary>Loads the title screen on a fresh engine.</summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel(Constant.START_SCENE);
		Engine.Frame();
	}

	/// <summary>Carries out one command and returns what it shows.</summary>
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return string.Empty;
		switch (w[0])
		{
			case "send":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) return "no active object " + w[1] + "\n";
				target.SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null);
				break;
			case "key":
				Input.SetKey(w[1], w[2] == "down");
				break;
			case "axis":
				Input.SetAxis(w[1], Number(w[2]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
				break;
			case "touch":
				Input.touchCount = int.Parse(w[1]);
				break;
			case "platform":
				Application.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
				break;
			case "wait":
				for (int i = (int)System.Math.Round(Number(w[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "show":
				return Show();
			case "quit":
				Engine.quit = true;
				break;
			default:
				return "unknown command: " + w[0] + "\n";
		}
		return string.Empty;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static object Argument(string text)
	{
		int i;
		float f;
		bool b;
		string[] xy = text.Split(',');
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(text, out b)) return b;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return new Vector2(f, Number(xy[1]));
		return text;
	}

	/// <summary>The loaded scene, what each active object shows, the riders and the GUI draws.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder("scene " + Engine.loadedLevel + "\n");
		foreach (GameObject o in Engine.Objects.Where(o => o.active))
		{
			StringBuilder shown = new StringBuilder();
			UIElement ui = o.GetComponent<UIElement>();
			if (ui != null)
			{
				if (ui.text != null) shown.Append(" text=\"" + ui.text + "\"");
				if (ui.color != null) shown.Append(" color=" + ui.color);
				if (ui.spriteName != null) shown.Append(" sprite=" + ui.spriteName);
				if (ui.fillValue != null) shown.Append(" fill=" + ui.fillValue.Value.ToString("F2", CultureInfo.InvariantCulture));
				if (ui.curType != null) shown.Append(" type=" + ui.curType);
			}
			if (o.GetComponent<Move>() != null)
				shown.Append(" at x=" + o.transform.localPosition.x.ToString("F0", CultureInfo.InvariantCulture) + " scale=" + o.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture));
			Renderer renderer = o.GetComponent<Renderer>();
			if (renderer != null && renderer.material.mainTexture != null)
				shown.Append(" texture=" + renderer.material.mainTexture + " yaw=" + o.transform.eulerAngles.y.ToString("F1", CultureInfo.InvariantCulture));
			Animation animation = o.GetComponent<Animation>();
			if (animation != null && animation.playing != null) shown.Append(" animation=" + animation.playing);
			AudioSource audio = o.GetComponent<AudioSource>();
			if (audio != null && audio.isPlaying) shown.Append(" sound pitch=" + audio.pitch.ToString("F2", CultureInfo.InvariantCulture));
			if (o.guiText != null) shown.Append(" text=\"" + o.guiText.text + "\"");
			Camera camera = o.GetComponent<Camera>();
			if (camera != null) shown.Append(" fov=" + camera.fieldOfView.ToString("F1", CultureInfo.InvariantCulture) + " at " + o.transform.position);
			PlayerController rider = o.GetComponent<PlayerController>();
			if (rider != null)
				shown.Append(" rider " + rider.myName + " at " + o.transform.position + " heading " + o.transform.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture)
					+ " lap " + rider.curRound + " rank " + rider.curRank + " speed " + o.rigidbody.velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture));
			s.Append("  " + o.name + shown + "\n");
		}
		foreach (string draw in Engine.draws) s.Append("  draw " + draw + "\n");
		return s.ToString();
	}
}
