// Stands in for the game's scene and prefab assets: builds in code, with blank sprites, the objects and prefabs the scripts look up.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// One world for both cameras, as the scripts place things in it by fixed coordinates (lightning,
/// birds, results): the GUI camera and the game camera both sit at (0, 0, -10) with orthographic size
/// 1, so the view is x -1..1, y -1.78..1.78 once OTCameraBase has divided by the aspect. Buttons lie on
/// z 0 and never overlap on one screen; the crab (the only game collider) lies below them all.
/// </summary>
public static class Scene
{
	private static readonly Vector3 c_mouth = new Vector3(0f, -0.9f, 0f);
	private static readonly Vector3[] c_enemyPivots = { new Vector3(-0.6f, 1.0f, 0f), new Vector3(0f, 1.2f, 0f), new Vector3(0.6f, 1.0f, 0f) };
	private static readonly Vector3[] c_throwPivots = { new Vector3(-0.05f, 0.05f, 0f), new Vector3(0f, 0.12f, 0f), new Vector3(0.05f, 0.15f, 0f) };
	private const float c_bottomRow = -1.4f;

	public static void Build()
	{
		GameObject cameras = Obj("OTCameras", null, 0, 0, typeof(OTCameras));
		Cam("GUICamera", cameras, typeof(OTGUICamera), 1);
		Camera gameCamera = Cam("GameCamera", cameras, typeof(OTGameCamera), 0);

		GameObject menu = Obj("MenuGUI", null, 0, 0, typeof(MenuGUIManager));
		Align("Title", menu, 0, 1.1f);
		GameObject buttons = Align("Buttons", menu, 0, -0.5f);
		string[] menuButtons = { "mission", "survival", "leaderboards", "achievements", "shop", "credits" };
		for (int i = 0; i < menuButtons.Length; i++) Button(menuButtons[i], buttons, i % 2 == 0 ? -0.45f : 0.45f, 0.4f - 0.4f * (i / 2));

		GameObject missions = Align("Pivot", Obj("MissionGUI", null, 0, 0, typeof(MissionGUIManager)), 0, 0);
		Button("BackButton", missions, -0.6f, c_bottomRow);
		Tappable("HatCheck", missions, 0.6f, c_bottomRow, typeof(OTSpriteCheckbox), "active");
		Sprite("Locked", missions, 0.6f, c_bottomRow);
		Text("TopHatLbl", missions, 0.6f, c_bottomRow + 0.25f);
		for (int i = 0; i < 10; i++)
		{
			GameObject icon = Obj(i.ToString(), missions, i % 2 == 0 ? -0.5f : 0.5f, 1.3f - 0.5f * (i / 2), typeof(MissionIcon));
			Button("Icon", icon, 0, 0);
			Sprite("Locked", icon, 0, 0);
			Text("Name", icon, 0, 0.2f);
			Text("Percent", icon, 0, -0.2f);
			Text("PlayNow", icon, 0, -0.2f, "PLAY NOW");
		}

		GameObject shop = Align("Pivot", Obj("ShopGUI", null, 0, 0, typeof(ShopGUIManager)), 0, 0);
		Button("NoAdsButton", shop, 0, 0.4f);
		Button("BackButton", shop, -0.6f, c_bottomRow);
		Button("DisconnectButton", shop, 0.6f, c_bottomRow);

		GameObject credits = Align("Pivot", Obj("CreditsGUI", null, 0, 0, typeof(CreditsGUIManager)), 0, 0);
		Button("BackButton", credits, -0.6f, c_bottomRow);
		string[] links = { "BtnOT", "BtnSL", "BtnSS", "BtnSSF", "BtnSLC" };
		for (int i = 0; i < links.Length; i++) Button(links[i], credits, 0, 1.2f - 0.45f * i);
		Obj("Version", credits, 0.6f, c_bottomRow, typeof(TextMesh));

		GameObject gameGUI = Obj("GameGUI", null, 0, 0, typeof(GameGUIManager));
		Text("Score", gameGUI, 0, 1.5f);
		Text("Wave", gameGUI, 0, 0.4f, "", typeof(OTTextWave));
		Obj("HungerPivot", gameGUI, -0.9f, 1.65f);

		GameObject tutorial = Obj("TutorialGUI", null, 0, 0, typeof(TutorialGUIManager));
		Button("Button", tutorial, 0, -1.1f);
		Sprite("Tutorial_01", tutorial, 0, 0.2f);
		Sprite("results_0", tutorial, 0, 0.9f);

		GameObject results = Align("Results", Obj("ResultsGUI", null, 0, 0, typeof(ResultsGUIManager)), 0, 0);
		Button("back", results, 0, c_bottomRow);
		Sprite("Shine", Text("Critique", results, 0, -0.3f, "", typeof(AutoRainbow), typeof(OTTextWave)), 0, 0);
		Text("Eaten", results, 0, 1.2f, "EATEN");
		Text("Missed", results, 0, 0.4f, "MISSED");
		Obj("EatenPivot", results, 0, 0.9f);
		Obj("MissedPivot", results, 0, 0.1f);

		GameObject finish = Align("Results", Obj("FinishGUI", null, 0, 0, typeof(FinishGUIManager)), 0, 0);
		Button("restart", finish, -0.5f, c_bottomRow + 0.5f);
		Button("home", finish, 0.5f, c_bottomRow + 0.5f);
		Button("leaderboards", finish, -0.5f, c_bottomRow);
		Button("rate", finish, 0.5f, c_bottomRow);
		Text("ScoreVal", finish, 0, 1.4f);
		Text("BestVal", finish, 0.4f, 1.1f, "", typeof(AutoRainbow));
		Text("Best", finish, -0.4f, 1.1f, "", typeof(AutoRainbow));
		Sprite("BackTrophyShine", finish, 0, 0.4f);

		// Originals of every fruit type (named after it), the bombs and the clones' parent.
		string[] fruits = Enumerable.Range(0, (int)Projectile.eFruitType.qty).Select(f => ((Projectile.eFruitType)f).ToString()).ToArray();
		GameObject projectiles = Obj("ProjectileManager", null, 0, 0, typeof(ProjectileManager));
		Fruit("Bomb", projectiles);
		Fruit("NightBomb", projectiles);
		GameObject originals = Obj("Originals", projectiles, 0, 0);
		for (int f = 0; f < fruits.Length; f++) Fruit(fruits[f], originals).m_fruitType = (Projectile.eFruitType)f;
		Obj("Clones", projectiles, 0, 0);

		GameObject trophies = Obj("Trophies", null, 0, 0, typeof(Trophies));
		GameObject trophyPivots = Obj("Pivots", trophies, 0, 0), trophySprites = Obj("Sprites", trophies, 0, 0), particles = Obj("Particles", trophies, 0, 0);
		for (int type = 0; type < 3; type++)
		{
			Obj(type.ToString(), trophyPivots, 0, 0.4f);
			for (int shape = 0; shape < 3; shape++) Sprite(type.ToString() + shape, trophySprites, 0, 0.4f);
		}
		Sprite("30", trophySprites, 0, 0.4f);
		foreach (string fruit in fruits) Obj(fruit, particles, 0, 0.4f, typeof(ParticleSystem));

		// Paths: each throw from its monkey's last throw pivot to the shark's mouth, wind across into
		// the sea, bounces off the mouth away from the shark, trophies from the mouth up to the trophy.
		GameObject paths = Obj("ProjectilePathManager", null, 0, 0, typeof(ProjectilePathManager));
		GameObject throws = Obj("Throw", paths, 0, 0), winds = Obj("Wind", paths, 0, 0), bounces = Obj("Bounce", paths, 0, 0), trophyPaths = Obj("Trophies", paths, 0, 0);
		for (int i = 0; i < 3; i++)
		{
			Vector3 start = c_enemyPivots[i] + c_throwPivots[2];
			Path(i.ToString(), throws, start, (start + c_mouth) / 2f + Vector3.up * 0.5f, c_mouth);
			Path(i.ToString(), winds, start, start + Vector3.up * 0.3f, new Vector3(i == 2 ? -0.8f : 0.8f, -1.3f, 0f));
			Path("0", Obj(i.ToString(), trophyPaths, 0, 0), c_mouth, new Vector3(0f, 0.4f, 0f));
		}
		Path("0", bounces, c_mouth, c_mouth + new Vector3(0.4f, 0.4f, 0f), new Vector3(1.2f, -1.9f, 0f));
		Path("1", bounces, c_mouth, c_mouth + new Vector3(-0.4f, 0.4f, 0f), new Vector3(-1.2f, -1.9f, 0f));

		GameObject enemyPivots = Obj("EnemyPivots", null, 0, 0);
		for (int i = 0; i < 3; i++) Obj("particles", Obj(i.ToString(), enemyPivots, c_enemyPivots[i].x, c_enemyPivots[i].y), 0, 0, typeof(ParticleSystem));

		GameObject rain = Obj("Rain", null, 0, 0, typeof(Rain));
		Obj("Rain", rain, 0, 1.8f, typeof(ParticleSystem));
		Obj("Splash", rain, 0, -1.2f, typeof(ParticleSystem));
		GameObject waterSplash = Obj("WaterSplash", rain, 0, -1.2f);
		foreach (string row in new[] { "top", "mid", "bottom" }) Obj("RainSplashRow_" + row, waterSplash, 0, 0, typeof(ParticleSystem));
		Sprite("Lightning", rain, 0, 1.0f);
		GameObject extremeRain = Obj("ExtremeRain", rain, 0, 0);
		for (int i = 0; i < 2; i++) Sprite(i.ToString(), extremeRain, 0, 0, typeof(OTSpriteFade));
		Obj("WindSplash", rain, 0, -1.2f, typeof(ParticleSystem));

		// The crab walks up to 1 either side of x 0, below every button, tapped on its layer 10.
		GameObject crab = Sprite("Crab", null, 0, -1.65f, typeof(Animator), typeof(AutoRainbow), typeof(BoxCollider), typeof(Crab));
		crab.layer = 10;
		crab.transform.localScale = new Vector3(0.2f, 0.15f, 1f);
		Night night = Obj("Night", null, 0, 0, typeof(Night)).GetComponent<Night>();
		night.m_materialHandle = Resources.Load<Material>("Materials/Night");
		night.m_crab = crab;
		Sprite("Root", night.gameObject, 0, 0);
		GameObject background = Obj("Background", null, 0, 0, typeof(BackgroundManager));
		Sprite("Sun", background, 0.6f, 1.4f);
		Sprite("Volcano", background, -0.5f, 0.2f);
		Sprite("Bird", null, 0, 0.6f, typeof(Animator), typeof(OTSpriteScrollWrap), typeof(Bird)).GetComponent<OTSpriteScrollWrap>().m_camera = gameCamera;
		Sprite("Cloud", null, -0.3f, 1.3f, typeof(Cloud));

		Obj("Game", null, 0, 0, typeof(Game));

		// Prefabs: the shark (with and without hat), its hunger meter and the monkeys.
		foreach (string name in new[] { "Player", "PlayerHat" })
		{
			GameObject player = Sprite(name, null, 0, c_mouth.y - 0.1f, typeof(Animator), typeof(OTTransformBump), typeof(Player));
			Obj("BiteParticles", player, 0, 0.1f, typeof(ParticleSystem));
			Obj("ScoreParticles", player, 0, 0.1f, typeof(ParticleSystem));
			EngineHost.SetClip(player.GetComponent<Animator>(), "IntroTrigger", (1.0f, "OnIntroAnimEnd"));
			EngineHost.SetClip(player.GetComponent<Animator>(), "EndTrigger", (0.5f, "OnEndAnimSplash"));
			EngineHost.RegisterPrefab("Prefabs/" + name, player);
		}

		GameObject meter = Obj("HungerMeter2", null, 0, 0, typeof(HungerMeter2));
		foreach (string pill in new[] { "G", "N", "O", "R", "Y" }) Sprite(pill, meter, 0, 0);
		Sprite("FoodIcon", meter, 0, 0, typeof(OTTransformShake));
		EngineHost.RegisterPrefab("Prefabs/HungerMeter2", meter);

		foreach (string name in new[] { "Ginger", "Blue", "Green", "Pink", "Purple", "Red", "Yellow", "BlackNWhite", "Broccoli" })
		{
			GameObject monkey = Sprite("Monkey" + name, null, 0, 0, typeof(Animator), typeof(Enemy));
			GameObject throwPivots = Obj("throwpivots", monkey, 0, 0);
			for (int i = 0; i < 3; i++) Obj(i.ToString(), throwPivots, c_throwPivots[i].x, c_throwPivots[i].y);
			EngineHost.SetClip(monkey.GetComponent<Animator>(), "ThrowTrigger", (0.3f, "ThrowPivot002"), (0.5f, "ThrowPivot003"), (0.7f, "OnThrow"), (0.9f, "OnThrowEnd"));
			EngineHost.RegisterPrefab("Prefabs/Monkey" + name, monkey);
		}
	}

	private static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	private static GameObject Sprite(string name, GameObject parent, float x, float y, params Type[] components)
	{
		return Obj(name, parent, x, y, new[] { typeof(SpriteRenderer) }.Concat(components).ToArray());
	}

	/// <summary>
	/// A text: renderer, text mesh (holding the label the scene gives it) and OTText.
	/// </summary>
	private static GameObject Text(string name, GameObject parent, float x, float y, string label = "", params Type[] components)
	{
		GameObject go = Obj(name, parent, x, y, new[] { typeof(MeshRenderer), typeof(TextMesh), typeof(OTText) }.Concat(components).ToArray());
		go.GetComponent<TextMesh>().text = label;
		return go;
	}

	/// <summary>
	/// A panel placed by OTGUIScreenAlign at the screen's centre plus (x, y), so slides come back to it.
	/// </summary>
	private static GameObject Align(string name, GameObject parent, float x, float y)
	{
		OTGUIScreenAlign align = Obj(name, parent, x, y, typeof(OTGUIScreenAlign)).GetComponent<OTGUIScreenAlign>();
		align.m_verticalAlign = OTGUIScreenAlign.eVerticalAlign.center;
		align.m_horizontalAlign = OTGUIScreenAlign.eHorizontalAlign.middle;
		align.m_offset = new Vector3(x, y, 0f);
		return align.gameObject;
	}

	private static GameObject Button(string name, GameObject parent, float x, float y)
	{
		return Tappable(name, parent, x, y, typeof(OTSpriteButton), "hover");
	}

	/// <summary>
	/// A 0.6 x 0.3 box collider with an `idle` sprite child and a second one, then the button script.
	/// </summary>
	private static GameObject Tappable(string name, GameObject parent, float x, float y, Type script, string second)
	{
		GameObject go = Obj(name, parent, x, y, typeof(BoxCollider));
		go.transform.localScale = new Vector3(0.6f, 0.3f, 1f);
		Sprite("idle", go, 0, 0);
		Sprite(second, go, 0, 0);
		go.AddComponent(script);
		return go;
	}

	private static Projectile Fruit(string name, GameObject parent)
	{
		return Obj(name, parent, 0, 0, typeof(SpriteRenderer), typeof(Projectile), typeof(AutoRotate)).GetComponent<Projectile>();
	}

	/// <summary>
	/// A ProjectilePath through the points, children `000`, `001`, ... (the parents lie at the origin).
	/// </summary>
	private static void Path(string name, GameObject parent, params Vector3[] points)
	{
		GameObject path = Obj(name, parent, 0, 0, typeof(ProjectilePath));
		for (int i = 0; i < points.Length; i++) Obj(i.ToString("D3"), path, points[i].x, points[i].y);
	}

	private static Camera Cam(string name, GameObject parent, Type script, float depth)
	{
		Camera camera = Obj(name, parent, 0, 0, typeof(Camera), script).GetComponent<Camera>();
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		camera.orthographic = true;
		camera.orthographicSize = 1f;
		camera.depth = depth;
		return camera;
	}
}
