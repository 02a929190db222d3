// The host's part of Unity's scenes: the levels, built in code. Art, sound and materials are blank placeholders with names.
using UnityEngine;

/// <summary>
/// Each level is a builder method that creates the level's objects and sets their fields in code;
/// Register passes the builders to Engine by name, and Engine.LoadLevel runs one after removing the
/// objects not kept, then wakes what it gathered only once the builder has returned.
/// </summary>
public static class Levels
{
	/// <summary>
	/// These names are the one Program loads first and the ones ModeDock's buttons name;
	/// registering a name again replaces its builder.
	/// </summary>
	public static void Register()
	{
		Engine.Register("Loading", Loading);
		Engine.Register("Menu", Menu);
		Engine.Register("Meters", Meters);
		Engine.Register("Barrels", Barrels);
	}

	/// <summary>
	/// A blank texture known only by its name, 64 by 64 unless a size is given.
	/// </summary>
	static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// AddComponent returns a Component, so the helpers cast to the asked type; the string form
	/// first creates an object with that name.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component { return (T)g.AddComponent(typeof(T)); }
	static T Add<T>(string name) where T : Component { return Add<T>(new GameObject(name)); }

	static void Loading()
	{
		// DebugOutput finds its DataController with GetComponent on its own object, and
		// MeditationSoundController finds this object by the name ThinkGear, so both the grouping
		// and the name are relied on.
		var thinkGear = new GameObject("ThinkGear");
		Add<DataController>(thinkGear);
		Add<DebugOutput>(thinkGear);
		Add<PreserveOnReload>(thinkGear);
		Add<PreserveOnReload>(Add<FramerateLimiter>("Framerate Limiter").gameObject);
		var meter = Add<SignalQualityMeter>("Signal Quality Meter");
		meter.signalTextures = new Texture[6];
		for (int i = 0; i < 6; i++) meter.signalTextures[i] = Tex("signal" + i, 60, 20);
		Add<PreserveOnReload>(Add<MouseIdleTracker>("Mouse Idle Tracker").gameObject);
		var screen = Add<LoadingScreen>("Loading Screen");
		screen.displayType = DisplayType.Other;
		screen.displays = new[] {
			new LoadingDisplay { type = DisplayType.Toshiba, banner = Tex("toshiba banner", 512, 128), copyright = "(c) NeuroSky, Inc. for Toshiba" },
			new LoadingDisplay { type = DisplayType.Other, banner = Tex("mindwave banner", 512, 128), copyright = "(c) NeuroSky, Inc." } };
		Add<LoaderController>(screen.gameObject);
	}

	static void Menu()
	{
		Add<Camera>("Main Camera");
		var visualizer = new GameObject("Visualizer");
		var controller = Add<VisualizationController>(visualizer);
		controller.normalizedRect = new Rect(0, 0, 1, 1);
		controller.visualizationDisplay = Add<GUIText>("Visualization Name");
		// Each visualization gets eight line colours, as many as the default lineColors array
		// holds: Spectrum runs from violet through blue and green to red and does not grow its
		// captured curves, while Aura runs from white to deep purple and grows them.
		Visualization(visualizer, "Spectrum", false, new Color(0.4f, 0.2f, 1), new Color(0.2f, 0.4f, 1), new Color(0.1f, 0.8f, 1), new Color(0.1f, 1, 0.6f),
			new Color(0.4f, 1, 0.2f), new Color(1, 0.9f, 0.2f), new Color(1, 0.5f, 0.1f), new Color(1, 0.1f, 0.2f));
		Visualization(visualizer, "Aura", true, new Color(1, 1, 1), new Color(0.9f, 0.8f, 1), new Color(0.8f, 0.6f, 1), new Color(0.7f, 0.4f, 1),
			new Color(0.6f, 0.3f, 0.9f), new Color(0.5f, 0.2f, 0.8f), new Color(0.4f, 0.1f, 0.7f), new Color(0.3f, 0, 0.6f));
		var options = Add<VisualizationGUI>(visualizer);
		options.overlay = new OverlayType { texture = Tex("options overlay"), color = new Color(0, 0, 0, 0.5f) };
		options.enableAdvancedMode = true;
		Add<VisualizerAxes>(visualizer).axes = Tex("axes", 512, 512);
		Add<ColorChanger>(Add<Light>("Light").gameObject);
		var spectrum = Add<PowerSpectrumGraph>("Power Spectrum");
		spectrum.barTexture = Tex("bar");
		Add<PowerSpectrumController>(spectrum.gameObject);
		controller.powerSpectrumGraph = spectrum;
		Add<RawLineController>(Add<RawLine>("Raw Line").gameObject);
		// The clip goes on the AudioSource that the controller's RequireComponent attribute calls
		// for; the controller's Start then sets it to loop.
		Add<MeditationSoundController>("Meditation Sound Controller").audio.clip = Clip("meditation tone");
		var banner = Add<HelpBanner>("Help Banner");
		banner.overlay = Tex("banner overlay");
		banner.overlayColor = new Color(0, 0, 0, 0.7f);
		var help = Add<HelpGUI>("Help");
		help.overlay = Tex("help overlay");
		help.overlayColor = new Color(0, 0, 0, 0.6f);
		((HelpController)help.GetComponent(typeof(HelpController))).components = new[] {
			new HelpComponent { key = "visualizer", bounds = new Rect(0.25f, 0.15f, 0.5f, 0.6f), audio = Clip("help visualizer") },
			new HelpComponent { key = "signalquality", bounds = new Rect(0.75f, 0, 0.25f, 0.12f), audio = Clip("help signalquality") },
			new HelpComponent { key = "dock", bounds = new Rect(0.2f, 0.8f, 0.6f, 0.2f), audio = Clip("help dock") } };
		var overlay = Add<MenuOverlay>("Menu Overlay");
		overlay.overlay = Tex("menu overlay");
		overlay.overlayColor = new Color(0, 0, 0, 0.4f);
		ModeDock();
	}

	static void Visualization(GameObject visualizer, string name, bool grow, params Color[] colors)
	{
		var v = Add<VisualizationParameters>(name);
		// Parenting under the Visualizer object is what makes this set one of the
		// VisualizationController's children.
		v.transform.parent = visualizer.transform;
		v.visualizationName = name;
		v.lineColors = colors;
		v.lineMaterial = new Material { name = name + " line" };
		v.lineWidth = grow ? 0.05f : 0.1f;
		v.cameraDistance = 10;
		v.captureInterval = grow ? 0.5f : 1;
		v.captureHistorySize = grow ? 8 : 4;
		v.captureColorMultiplicative = 0.4f;
		v.growCapturedCurves = grow;
		v.growthSpeed = 30;
		v.lineSmoothness = 40;
		v.lineDamping = 0.6f;
	}

	/// <summary>
	/// The levelName strings must be names given to Engine.Register; the visualizer button leads
	/// back to Menu.
	/// </summary>
	static void ModeDock()
	{
		Add<ModeSwitcher>("Mode Switcher").buttons = new[] {
			new ModeButton { key = "visualizer", texture = Tex("visualizer icon"), levelName = "Menu" },
			new ModeButton { key = "meters", texture = Tex("meters icon"), levelName = "Meters" },
			new ModeButton { key = "barrels", texture = Tex("barrels icon"), levelName = "Barrels" } };
	}

	static void Meters()
	{
		Add<Camera>("Main Camera");
		var dials = Add<DialsController>("Dials");
		// The two dials sit side by side, each 0.4 wide: attention spans x 0.05 to 0.45 and
		// meditation 0.55 to 0.95, leaving 0.05 at each edge and 0.1 between them.
		dials.attentionDial = Dial("Attention Dial", 0.05f, new Color(1, 0.3f, 0.2f));
		dials.meditationDial = Dial("Meditation Dial", 0.55f, new Color(0.2f, 0.6f, 1));
		Add<EqualizerController>(Add<Equalizer>("Equalizer").gameObject);
		((Equalizer)GameObject.Find("Equalizer").GetComponent(typeof(Equalizer))).barTexture = Tex("equalizer bar");
		ModeDock();
	}

	static ValueDial Dial(string name, float x, Color glow)
	{
		var dial = Add<ValueDial>(name);
		dial.normalizedRect = new Rect(x, 0.05f, 0.4f, 0.4f);
		dial.glowTexture = Tex(name + " glow", 420, 420);
		dial.pointerTexture = Tex(name + " pointer", 200, 20);
		dial.numberRingTexture = Tex(name + " number ring", 400, 400);
		dial.buttonOverlayTexture = Tex(name + " button overlay", 400, 400);
		dial.labelTexture = Tex(name + " label", 270, 60);
		dial.dialCenter = Tex(name + " center", 210, 210);
		dial.glowColor = glow;
		dial.thresholdColor = Color.white;
		return dial;
	}

	static void Barrels()
	{
		var player = new GameObject("Player");
		var attributes = Add<Attributes>(player);
		Add<WeaponController>(player);
		Add<ApplyForce>(player);
		Add<Startup>(player);
		var orbit = Add<MouseOrbit>(Add<Camera>("Main Camera").gameObject);
		orbit.transform.position = new Vector3(0, 4, -6);

		var barrel = new GameObject("Barrel");
		Add<Rigidbody>(barrel);
		var burnable = Add<Burnable>(barrel);
		burnable.sparksSound = Clip("sparks");
		burnable.fireSound = Clip("fire");
		burnable.explosionSound = Clip("explosion");
		burnable.fire = Particles("Fire", true);
		burnable.explosion = Particles("Explosion", true);
		burnable.sparks = Particles("Sparks", false);
		// Parenting the mesh under the barrel makes MakePrefab take it out of the scene along with
		// the barrel, since MakePrefab walks the whole transform tree.
		Add<Renderer>("Barrel Mesh").transform.parent = barrel.transform;
		var sphere = new GameObject("Sphere");
		Add<Rigidbody>(sphere);
		var hum = Add<AudioSource>(sphere);
		hum.clip = Clip("hum");
		hum.loop = true;
		hum.Play();
		Add<FloatHum>(sphere);
		Add<Renderer>(sphere);
		// Once out of the scene, neither object nor any of its components is woken or updated by
		// Engine; the barrel is used below through Object.Instantiate copies.
		Engine.MakePrefab(barrel);
		Engine.MakePrefab(sphere);

		var game = Add<GameController>("Game Controller");
		game.explodingBarrel = barrel.transform;
		game.meditationSphere = sphere.transform;
		game.spawnPoint = new GameObject("Spawn Point").transform;
		game.spawnPoint.position = new Vector3(0, 1, 6);
		game.mouseOrbit = orbit;
		game.player = attributes;
		// The first barrel is a copy of the prefab placed at the spawn point; the camera orbits it
		// and the player starts with it selected.
		orbit.target = (Transform)Object.Instantiate(barrel.transform, game.spawnPoint.position, Quaternion.identity);
		attributes.selectedObject = orbit.target.gameObject;
		Add<GameGUI>(game.gameObject);

		var meter = Add<ForceMeterController>("Force Meter");
		meter.meterBackgroundTexture = Tex("meter background", 900, 60);
		// The chained assignment puts one array in both fields, so English and Korean share the
		// same textures; the signals on the next line are shared the same way.
		meter.forceTypesEn = meter.forceTypesKo = new[] { Tex("attention label", 100, 32), Tex("meditation label", 100, 32) };
		meter.signalsEn = meter.signalsKo = new[] { Tex("no headset", 300, 32), Tex("headset off head", 300, 32), Tex("looking for eSense", 300, 32) };
		meter.meterStartTexture = Tex("meter start", 12, 32);
		meter.meterSurroundTexture = Tex("meter surround", 560, 32);
		meter.meterEndTexture = Tex("meter end", 12, 32);
		meter.barTexture = Tex("meter bar", 8, 32);
		meter.offHeadColor = new Color(1, 0.3f, 0.3f);
		meter.lookingForEsenseColor = new Color(1, 1, 0.4f);

		var thermometer = Add<HeadsetThermometer>("Thermometer");
		// Gauge insets match the texture sizes, for example the glass at 80 by 1024 and the filler
		// a strip 40 wide and 1 high.
		thermometer.foreground = Gauge("Thermometer Glass", 80, 1024);
		thermometer.filler = Gauge("Thermometer Filler", 40, 1);
		thermometer.fillerBottom = Gauge("Thermometer Bulb", 80, 80);
		thermometer.fillerTop = Gauge("Thermometer Top", 40, 10);
		thermometer.background = Gauge("Thermometer Back", 80, 1024);
		thermometer.attentionColor = new Color(1, 0.3f, 0.2f);
		thermometer.meditationColor = new Color(0.2f, 0.6f, 1);
		ModeDock();
	}

	/// <summary>
	/// Each effect is an emitter on its own object, taken out of the scene and returned as a
	/// transform; Fire and Explosion are set emitting, Sparks not.
	/// </summary>
	static Transform Particles(string name, bool emit)
	{
		var emitter = Add<ParticleEmitter>(name);
		emitter.emit = emit;
		return Engine.MakePrefab(emitter.gameObject).transform;
	}

	static GUITexture Gauge(string name, int width, int height)
	{
		var gauge = Add<GUITexture>(name);
		gauge.texture = Tex(name, width, height);
		gauge.pixelInset = new Rect(0, 0, width, height);
		return gauge;
	}
}
