/*
 * Turns a scene name into that scene's objects, for the engine to call whenever a level loads.
 * Build picks one builder per screen; each builder composes the small factories below (Obj, Label,
 * Sound, Box, Carousel, Rider), which create named GameObjects, attach components and fill the
 * scripts' public fields with the objects they work on. Engine.Load runs this with building set,
 * so the Awake of every component added here waits until the whole scene exists and sees the
 * fields wired after AddComponent. Names matter: Program's send command and Show find and print
 * objects by name.
 */
using UnityEngine;

/// <summary>
/// Builds each scene's objects and components when the game loads it, as the engine's scene loader
/// would, as plainly as the scripts need them. Art is blank.
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		// Race levels come from the name's last character, so MAIN_GAME_SCENE + "2" gives '2' -
		// '0' = 2; any name not matched logs an error and builds nothing, leaving an empty scene.
		if (name == Constant.START_SCENE) Title();
		else if (name == Constant.SELECT_MODEL_SCENE) ModeSelect();
		else if (name == Constant.SELECT_SCENE_SCENE) TrackSelect();
		else if (name == Constant.SELECT_CAR_SCENE) BikeSelect();
		else if (name == Constant.MAIN_GAME_SCENE + "1" || name == Constant.MAIN_GAME_SCENE + "2" || name == Constant.MAIN_GAME_SCENE + "3") Race(name[name.Length - 1] - '0');
		else Debug.LogError("Level '" + name + "' couldn't be loaded");
	}

	/// <summary>
	/// Parenting goes through transform.parent, so the new object appears among the parent's
	/// children, which later code iterates.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Label(string name, GameObject parent)
	{
		// The UIElement records whatever setText, setColor and similar messages it receives, and
		// Show prints those values.
		GameObject o = Obj(name, parent);
		o.AddComponent<UIElement>();
		return o;
	}

	static AudioSource Sound(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<AudioSource>();
	}

	static Texture2D Blank(string name)
	{
		// Each texture is 1x1, and its name is what Show prints as texture=.
		Texture2D t = new Texture2D(1, 1);
		t.name = name;
		return t;
	}

	static Texture2D[] Bikes()
	{
		// Each call makes a fresh array of bike_1 to bike_6, so no two owners share one.
		Texture2D[] textures = new Texture2D[6];
		for (int i = 0; i < 6; i++) textures[i] = Blank("bike_" + (i + 1));
		return textures;
	}

	/// <summary>A box collider of the given size at the given place.</summary>
	static GameObject Box(string name, string tag, float x, float y, float z, float sx, float sy, float sz, bool trigger, GameObject parent = null)
	{
		// The position is the box's centre and the size its full extent, so a box at z 100 with
		// depth 400 spans z -100 to 300.
		GameObject o = Obj(name, parent, tag);
		o.transform.position = new Vector3(x, y, z);
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return o;
	}

	/// <summary>A HistoryInit carousel whose items child_1..child_n carry Move.</summary>
	static HistoryInit Carousel(GameObject parent, GameObject root, int items, string callback, int type)
	{
		// Item names count from 1 but Move.index from 0: child_1 has index 0.
		GameObject list = Obj("List", parent);
		list.AddComponent<AudioSource>();
		HistoryInit carousel = list.AddComponent<HistoryInit>();
		carousel.root = root;
		carousel.type = type;
		carousel.count = items;
		for (int i = 0; i < items; i++)
		{
			Move move = Obj("child_" + (i + 1), list).AddComponent<Move>();
			move.callbackFunc = callback;
			move.index = i;
		}
		return carousel;
	}

	static void Title()
	{
		GameObject ui = Obj("StartUI");
		GameObject confirm = Obj("ExitConfirm", ui);
		// The exit confirmation exists from the start but stays inactive.
		confirm.active = false;
		ui.AddComponent<StartUI>().exitConfirm = confirm;
	}

	static void ModeSelect()
	{
		GameObject ui = Obj("SelectMode");
		ui.AddComponent<SelectMode>().coinLabel = Label("Coin_Label", ui);
	}

	static void TrackSelect()
	{
		GameObject ui = Obj("SelectSceneUI");
		ui.AddComponent<SelectSceneUI>().coinLabel = Label("Coin_Label", ui);
		Label("BestTime_Label", ui);
		// The track screen's carousel has three items, type 1, and uses its own UI object as root.
		Carousel(ui, ui, 3, "selectedScene", 1);
	}

	static void BikeSelect()
	{
		GameObject ui = Obj("SelectCarUI");
		ui.AddComponent<SelectCarUI>().coinLabel = Label("Coin_Label", ui);
		HistoryInit carousel = Carousel(ui, ui, 6, "selectedCar", 2);
		carousel.accFill = Label("accFill", ui);
		carousel.spdFill = Label("spdFill", ui);
		carousel.ctlFill = Label("ctlFill", ui);
		// At this point the list's only children are the six child_ items, so each item gets one
		// price label and one Buy_bg.
		foreach (Transform item in carousel.transform)
		{
			Label("Price_Label", item.gameObject);
			Obj("Buy_bg", item.gameObject);
		}
		for (int id = 1; id <= 6; id++)
		{
			GameObject bike = Obj("Bike_" + id);
			// The bikes stand 10 apart along z: Bike_1 at 10, Bike_6 at 60.
			bike.transform.position = new Vector3(0, 0, id * 10);
			bike.AddComponent<Animation>()["Spin"].speed = 1;
			Obj("bike_crb", bike).AddComponent<Renderer>();
			Roll roll = bike.AddComponent<Roll>();
			roll.id = id;
			roll.textures = Bikes();
		}
	}

	static GameObject Rider(string name, string tag, bool isAI, float x, float z)
	{
		// A 1 x 1 x 2 solid box centred at y 0.5, so its bottom sits at y 0.
		GameObject o = Box(name, tag, x, 0.5f, z, 1, 1, 2, false);
		o.AddComponent<Rigidbody>();
		o.AddComponent<AudioSource>();
		PlayerController rider = o.AddComponent<PlayerController>();
		rider.isAI = isAI;
		// AI riders return here, so their textures and win and loss sounds stay unset.
		if (isAI) return o;
		rider.textures = Bikes();
		rider.winSnd = Sound("WinSnd", o);
		rider.lostSnd = Sound("LostSnd", o);
		return o;
	}

	/// <summary>Levels 1 and 2 ride a rectangular loop, clockwise from the start line; level 3 an
	/// endless straight road.</summary>
	static void Race(int level)
	{
		GameController game = Obj("Game").AddComponent<GameController>();
		// Level 1 gets a speed mission with target 70 and 1 lap, level 2 a rank mission with
		// target 3 and 2 laps, and level 3 no limit, with target 0 and 1 lap.
		game.missionType = level == 1 ? MissionType.SPEED_MISSION : level == 2 ? MissionType.RANK_MISSION : MissionType.NO_LIMIT_MISSION;
		game.missionTarget = level == 1 ? 70 : level == 2 ? 3 : 0;
		game.missionLap = level == 2 ? 2 : 1;

		GameObject guide = Obj("GuiPoint");
		if (level == 3)
		{
			GameObject roads = Obj("Roads");
			// The eight 18.5-long road pieces have centres from z 0 to 129.5 and cover z -9.25 to
			// 138.75. The ground under them spans z -50 to 9950.
			for (int i = 0; i < 8; i++) Box("road" + i, Constant.ROAD_TAG, 0, -0.5f, i * 18.5f, 30, 1, 18.5f, false, roads);
			roads.AddComponent<StartUI_Road_NoLimit>();
			Box("Ground", Constant.ROAD_TAG, 0, -0.5f, 4950, 30, 1, 10000, false);
			// With the road spanning x -15 to 15, walls 2 thick centred at x 16 and -16 start
			// right at its edges.
			Box("Wall", Constant.WALL_TAG, -16, 1, 4950, 2, 4, 10000, false);
			Box("Wall", Constant.WALL_TAG, 16, 1, 4950, 2, 4, 10000, false);
			Box("Obstacle", Constant.OBSTACLE_TAG, 8, 0.5f, 300, 4, 1, 2, false);
			// Ten guide cubes and trigger gates, one every 100 along z, from 100 to 1000.
			for (int i = 1; i <= 10; i++)
			{
				Obj("Cube" + i, guide).transform.position = new Vector3(0, 0, i * 100);
				Box("Pos_" + i, Constant.POS_TAG, 0, 1, i * 100, 30, 6, 10, true);
			}
		}
		else
		{
			// The road spans x -100 to 400 and z -100 to 300. The outer walls enclose x -30 to 330
			// and z -30 to 230, and the inner block fills x 30 to 270 and z 30 to 170, which
			// leaves a lane 60 wide all round.
			Box("Road", Constant.ROAD_TAG, 150, -0.5f, 100, 500, 1, 400, false);
			Box("Wall", Constant.WALL_TAG, -35, 1, 100, 10, 4, 400, false);
			Box("Wall", Constant.WALL_TAG, 335, 1, 100, 10, 4, 400, false);
			Box("Wall", Constant.WALL_TAG, 150, 1, -35, 380, 4, 10, false);
			Box("Wall", Constant.WALL_TAG, 150, 1, 235, 380, 4, 10, false);
			Box("Wall", Constant.WALL_TAG, 150, 1, 100, 240, 4, 140, false);
			Box("Obstacle", Constant.OBSTACLE_TAG, -20, 0.5f, 140, 6, 1, 2, false);
			// Guide points and the checkpoints beside them; the corner checkpoints cover the corner.
			float[] points = { 0, 100, 10, 190, 150, 200, 290, 190, 300, 100, 290, 10, 150, 0, 10, -10 };
			// Gates take four numbers each, x, z, width in x and depth in z: gate 1 sits at (0,
			// 100) and is 60 by 10; the corner gates are 60 by 60.
			float[] gates = { 0, 100, 60, 10, 0, 200, 60, 60, 150, 200, 10, 60, 300, 200, 60, 60, 300, 100, 60, 10, 300, 0, 60, 60, 150, 0, 10, 60, 0, 0, 60, 60 };
			// Guide cube i+1 and gate Pos_(i+1) come from the same index, so each guide point has
			// its gate.
			for (int i = 0; i < 8; i++)
			{
				Obj("Cube" + (i + 1), guide).transform.position = new Vector3(points[2 * i], 0, points[2 * i + 1]);
				Box("Pos_" + (i + 1), Constant.POS_TAG, gates[4 * i], 1, gates[4 * i + 1], gates[4 * i + 2], 6, gates[4 * i + 3], true);
			}
			// These two thin triggers at z 33 and 37 lie across the left lane, just behind the
			// riders' start at z 45.
			Box("CompleteTag1", Constant.MISSION_TAG, 0, 1, 33, 60, 6, 2, true);
			Box("CompleteTag2", Constant.MISSION_TAG, 0, 1, 37, 60, 6, 2, true);
		}

		// All four riders start at z 45, side by side at x -10, -4, 2 and 8, inside the left lane
		// on loop levels and inside the road on level 3.
		GameObject player = Rider("Player", Constant.PLAYER_TAG, false, 2, 45);
		GameObject motor = Obj("Motor", player);
		Animation clips = motor.AddComponent<Animation>();
		foreach (string clip in new[] { "upMotor", "idle", "complete" }) clips[clip].speed = 1;
		Obj("bike_crb", motor).AddComponent<Renderer>();
		Rider("Enemy_1", Constant.ENEMY_TAG, true, -10, 45);
		Rider("Enemy_2", Constant.ENEMY_TAG, true, -4, 45);
		Rider("Enemy_3", Constant.ENEMY_TAG, true, 8, 45);

		GameObject camera = Obj("MainCamera", null, "MainCamera");
		camera.AddComponent<Camera>().fieldOfView = 90;
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.target = player.transform;
		follow.fadeTexture = Blank("fade");

		GameObject ui = Obj("UI");
		MainGameUI hud = ui.AddComponent<MainGameUI>();
		// The game holds the UI and the HUD holds the game, so each can reach the other.
		game.ui = ui;
		hud.game = game.gameObject;
		hud.player = player;
		hud.lightSnd = Sound("LightSnd", ui);
		hud.lightGo = Sound("LightGo", ui);
		hud.sMapTexture = Blank("map_" + level);
		hud.pPTexture = Blank("player_dot");
		hud.ePTexture = Blank("enemy_dot");
		GameObject main = hud.mainPanel = Obj("MainPanel", ui);
		hud.filledSpriteObj = Label("N2O_Fill", main);
		hud.timeLabel = Label("Timer", main);
		hud.lapLabel = Label("Lap_Label", main);
		hud.posLabel = Label("Pos_Label", main);
		hud.speedLabel = Label("Speed_Label", main);
		hud.wayDirectionSp = Obj("WrongWay", main);
		hud.dSpeedTip = Obj("SpeedTip", main);
		hud.nSpeedTip = Obj("N2OTip", main);
		// The three start lights are not assigned to any HUD field.
		for (int i = 1; i <= 3; i++) Label("StartLight_" + i, main);
		hud.tipsAni = Obj("LastLapTip", main);
		hud.tipsAni.AddComponent<Animation>()["TipAni"].speed = 1;
		GameObject pause = hud.pausePanel = Obj("PausePanel", ui);
		// The pause menu's carousel has three items, type 0, and its root is the whole UI.
		Carousel(pause, ui, 3, "selectedOption", 0);
		GameObject results = hud.resaultPanel = Obj("ResultPanel", ui);
		for (int i = 1; i <= 5; i++)
		{
			GameObject row = Obj("RankList_" + i, results);
			foreach (string label in new[] { "Rank_Label", "Name_Label", "Time_Label", "Award_Label" }) Label(label, row);
		}
		// The engine checks each object's own active flag, not its parents', so hiding only a
		// panel would leave its children running. SetActiveRecursively clears the flag on every
		// child as well.
		pause.SetActiveRecursively(false);
		results.SetActiveRecursively(false);
		Label("Fire", null);
		Label("ScreenLine", null);
		// Show prints this GUIText's text.
		Obj("Debug").AddComponent<GUIText>();
	}
}
