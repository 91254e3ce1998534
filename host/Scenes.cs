// Host: plays the Unity editor's part. Builds in code the scenes and prefabs that the editor
// would hold (no scene files); art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds prefabs once and scenes on each load; Panels is the only state that changes per load.
/// </summary>
public static class Scenes
{
	/// <summary>The presenters' panels of the loaded scene, in the order they are drawn.</summary>
	public static List<GameObject> Panels = new List<GameObject>();
	/// <summary>
	/// The three vehicle prefabs, whose array index is the vehicle id that GamePlay instantiates.
	/// </summary>
	static PlayShare[] vehicles;
	/// <summary>
	/// The AI prefab that PoolW copies; its collider lets it take part in contacts and the score
	/// trigger.
	/// </summary>
	static GameObject aiCar;

	public static void Register()
	{
		// Prefabs are made once here, not in a scene builder, so every Garage and race uses the
		// same objects.
		Engine.BuildAssets(() =>
		{
			vehicles = Enumerable.Range(0, 3).Select(Vehicle).ToArray();
			aiCar = Obj("AICar", null, typeof(BoxCollider), typeof(Rigidbody));
		});
		Engine.AddScene("Garage", Garage);
		// Both race maps use one builder, so Play0 and Play1 differ only by name.
		Engine.AddScene("Play0", Race);
		Engine.AddScene("Play1", Race);
	}

	static PlayShare Vehicle(int id)
	{
		// The root carries the controller, physics and audio listener; the children below are what
		// LineCarControl's fields point to.
		GameObject root = Obj("Vehicle" + id, null, typeof(PlayShare), typeof(LineCarControl), typeof(AudioListener), typeof(Rigidbody), typeof(BoxCollider));
		root.GetComponent<PlayShare>().bodyMaterial = new Material { name = "Body" + id };
		// Green rises with id; vehicle 2 gets (0.8, 0.4, 0.1), so the three paints differ in
		// Screen's output.
		root.GetComponent<PlayShare>().bodyMaterial.SetColor("_DiffuseColor", new Color(0.8f, 0.2f * id, 0.1f));
		LineCarControl car = root.GetComponent<LineCarControl>();
		// Only vehicle 0 is a motorbike.
		car.isMoto = id == 0;
		car.rigi = root.GetComponent<Rigidbody>();
		car.collider = root.GetComponent<BoxCollider>();
		car.Body = Obj("Body", root.transform);
		car.flame = Obj("Flame", car.Body.transform);
		car.rearLight = Obj("RearLight", car.Body.transform);
		// Flame and rear light start hidden; Screen reports them through activeSelf.
		car.flame.SetActive(false);
		car.rearLight.SetActive(false);
		car.backCamera = Obj("BackCamera", root.transform, typeof(Camera)).GetComponent<Camera>();
		// Local camera offsets: behind and above, near the seat, and far behind.
		car.cameraFollow1 = At(Obj("CameraFollow1", root.transform), 0, 2, -6);
		car.cameraFollow2 = At(Obj("CameraFollow2", root.transform), 0, 1.2f, 0.5f);
		car.cameraFollow3 = At(Obj("CameraFollow3", root.transform), 0, 6, -10);
		car.cameraContnier = Obj("CameraContainer", root.transform).transform;
		Obj("MainCamera", car.cameraContnier, typeof(Camera));
		car.fullAudioSource = Obj("Boost", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		car.lineCarAudio = Obj("Engine", root.transform, typeof(AudioSource), typeof(LineCarAudio)).GetComponent<LineCarAudio>();
		// Linked and looped here because GamePlay.Start plays this source when a race begins.
		car.lineCarAudio.source = car.lineCarAudio.GetComponent<AudioSource>();
		car.lineCarAudio.source.loop = true;
		return root.GetComponent<PlayShare>();
	}

	static void Garage()
	{
		// Cleared first, as each load builds a new set of panels.
		Panels.Clear();
		// GameContext gets the prefabs so that GamePlay can instantiate the chosen vehicle by id.
		Obj("GameContext", null, typeof(GameContext)).GetComponent<GameContext>().prefabs = vehicles;
		Sound();
		// The preview spot, 5 ahead of the origin, is set on CarsViewPresenter below.
		Transform carPos = At(Obj("CarPos", null), 0, 0, 5);

		Panel<MenuViewPresenter>("Menu", false, p => Buttons(p, "btnMore", "btnPlay", "btnExit", "btnRate", "btnShare", "btnRank", "btnLevel", "btnSet", "btnGetFree", "btnGame1", "btnGame2"));

		CarsViewPresenter cars = Panel<CarsViewPresenter>("Cars", false, p =>
		{
			Texts(p, "txtPlayerCoin", "txtPlayerTickets");
			Buttons(p, "btnBack", "btnNext", "btnPreCar", "btnNextCar", "btnColor", "btnUp", "btnSet", "btnBonus", "btnGetFree", "btnShare", "btnRank", "btnLevel", "btnRate", "btnGame1", "btnGame2");
			Transform data = Img("imgData", p);
			Texts(data, "txtMaxSpeed", "txtBrake", "txtMaxFuel", "txtAcc");
			Images(data, "imgSpeed", "imgBrake", "imgFuel", "imgAcc");
			Transform up = Img("imgUp", data);
			Buttons(up, "btnUpSpeed", "btnUpBrake", "btnUpFuel", "btnUpAcc");
			Texts(up, "txtSpeedUpCoins", "txtBrakeUpCoins", "txtFuelUpCoins", "txtAccUpCoins");
			// objLock is a plain UI node with no Image.
			Transform objLock = Ui("objLock", p).transform;
			Texts(objLock, "txtCarCoin");
			Buttons(objLock, "btnBuyCar");
			Transform color = Img("imgColor", p, false);
			Buttons(color, Enumerable.Range(1, 10).Select(i => "btnColor" + i).ToArray());
			for (int i = 1; i <= 10; i++)
				color.Find("btnColor" + i).GetComponent<Image>().color = new Color(i % 2, i / 3 % 2, i / 5 % 2 * 0.8f + 0.1f);
			Buttons(color, "btnApplyColor", "btnColorClose");
			Transform sign = Img("imgSign", p, false);
			// Four slots, each with a text and a hidden mark; the five buttons follow, with the
			// fifth hidden.
			for (int i = 0; i < 4; i++)
			{
				Texts(sign, "txtSign" + i);
				Img("imgGetSign" + i, sign, false);
			}
			Buttons(sign, "btnSign0", "btnSign1", "btnSign2", "btnSign3", "btnSign4", "btnSignClose");
			sign.Find("btnSign4").gameObject.SetActive(false);
			Transform bonus = Img("imgBonus", p, false);
			Buttons(bonus, "btnBonusStart", "btnBonusBack");
			// p.parent is the presenter's object, since the panel is filled before Panel returns.
			p.parent.GetComponent<CarsViewPresenter>().bonus = bonus.gameObject.AddComponent<Bonus>();
		});
		// CarPos and objLock are private fields, so they are set through Field.
		Field(cars, "CarPos", carPos);
		// GetChild(0) is the panel that Panel created under the presenter.
		Field(cars, "objLock", cars.transform.GetChild(0).Find("objLock").gameObject);

		MapViewPresenter map = Panel<MapViewPresenter>("Map", false, p =>
		{
			Texts(p, "txtPlayerCoin");
			Buttons(p, "btnGetFree");
			Transform scene = Img("imgScene", p);
			Images(scene, "imgMapbg");
			Buttons(scene, "btnMap0", "btnMap1", "btnLocked0", "btnLocked1", "btnBack", "btnNext");
			Texts(scene, "txtMapPrice0", "txtMapPrice1");
			Transform type = Img("imgType", p, false);
			Images(type, "imgMapbg2");
			Buttons(type, "btnType0", "btnType1", "btnType2", "btnType3", "btnBack1", "btnPlay");
			Texts(type, "txtTypeScore0", "txtTypeScore1", "txtTypeScore2");
			Img("imgLoad", p, false);
		});
		// The map presenter is given the cars panel and its own hidden loading image.
		map.carContatiner = cars.transform.GetChild(0).gameObject;
		map.Load = map.transform.GetChild(0).Find("imgLoad").gameObject;

		PopularizeViewPresenter promotion = Panel<PopularizeViewPresenter>("Popularize", false, p =>
		{
			Images(p, "imgTGIcon", "imgTGXc");
			Texts(p, "txtTgName");
			Buttons(p, "btnGame3", "btnClose");
		});
		promotion.TGIcon = promotion.transform.GetChild(0).Find("imgTGIcon").GetComponent<Image>();
		promotion.TGXc = promotion.transform.GetChild(0).Find("imgTGXc").GetComponent<Image>();
		// The icons, images and names line up by index, three each.
		promotion.icons = Enumerable.Range(1, 3).Select(i => new Sprite { name = "icon" + i }).ToArray();
		promotion.xcs = Enumerable.Range(1, 3).Select(i => new Sprite { name = "xc" + i }).ToArray();
		promotion.tgNane = new[] { "More Game 1", "More Game 2", "More Game 3" };

		Panel<SetViewPresenter>("Set", false, p =>
		{
			SetViewPresenter set = p.parent.GetComponent<SetViewPresenter>();
			Transform s = Img("imgSet", p);
			Buttons(s, "btnSound", "btnMirrors", "btnClose");
			Texts(s, "txtSound", "txtMirrors");
			set.dropCamera = Ui("dropCamera", s, typeof(Dropdown)).GetComponent<Dropdown>();
			set.dropControl = Ui("dropControl", s, typeof(Dropdown)).GetComponent<Dropdown>();
		});

		Panel<ShareViewPresenter>("Share", false, p =>
		{
			Texts(p, "txtTitle");
			Buttons(p, "btnLeft", "btnRight", "btnYes", "btnNo", "btnClose");
		});
		Panel<TipViewPresenter>("Tip", false, p => Texts(p, "txtMessage"));
	}

	static void Race()
	{
		Panels.Clear();
		// GamePlay's own position is the road's origin, where its Start places the vehicle.
		GamePlay play = Obj("GamePlay", null, typeof(GamePlay)).GetComponent<GamePlay>();
		play.CameraFollow3 = Obj("CameraFollow3", play.transform).transform;
		play.follow = new Vector3(0, 4, 8);
		InputSystem input = Obj("InputSystem", null, typeof(InputSystem)).GetComponent<InputSystem>();
		play.spawnParent = Obj("SpawnParent", null, typeof(SpawnParent)).GetComponent<SpawnParent>();
		Obj("PoolW", null, typeof(PoolW)).GetComponent<PoolW>().aiCar = aiCar;
		// A trigger collider, so AI cars leaving it raise OnTriggerExit.
		play.triggerScoreCar = Obj("TriggerScoreCar", null, typeof(TriggerScoreCar), typeof(BoxCollider));
		play.triggerScoreCar.GetComponent<BoxCollider>().isTrigger = true;
		Sound();

		// GameInfo and Game open at once; Pause and Over start closed.
		Panel<GameInfoViewPresenter>("GameInfo", true, p =>
		{
			Texts(p, "txtCurrentSpeed", "txtCurrentGear", "txtScore", "txtPassScore", "txtDis");
			Images(p, "imgSpeed");
			Texts(Img("imgHighSpeed", p, false), "txtHighSpeed");
			Transform time = Img("imgTime", p);
			Images(time, "imgTimeBg");
			Texts(time, "txtTime");
			// The timer text starts at "60".
			time.Find("txtTime").GetComponent<Text>().text = "60";
		});
		Panel<GameViewPresenter>("Game", true, p =>
		{
			Images(p, "imgFull");
			Buttons(p, "btnFull", "btnHorn", "btnCamera", "btnPause", "btnSteerLeft", "btnSteerRight");
			// Layouts in order Tilt, Buttons, Wheel give indices 0, 1 and 2 for SwitchController.
			// Each gets throttle and brake buttons suffixed G, A or W, e.g. btnThrottleG.
			input.controllers = new[] { ("Tilt", "G"), ("Buttons", "A"), ("Wheel", "W") }.Select(l =>
			{
				Transform layout = Ui(l.Item1, p).transform;
				Buttons(layout, "btnThrottle" + l.Item2, "btnBrake" + l.Item2);
				return layout.gameObject;
			}).ToArray();
		});
		Panel<PauseViewPresenter>("Pause", false, p =>
		{
			PauseViewPresenter pause = p.parent.GetComponent<PauseViewPresenter>();
			Transform info = Img("imgPause", p);
			Texts(info, "txtScore", "txtDistance", "txtMiss", "txtHightSpeed");
			Buttons(info, "btnResume", "btnRestart", "btnQuit", "btnShowSet", "btnRank", "btnLevel", "btnGame1", "btnGame2");
			Transform set = Img("imgSet", p, false);
			Buttons(set, "btnMirrors", "btnSound", "btnCloseSet");
			Texts(set, "txtMirrors", "txtSound");
			pause.dropCamera = Ui("dropCamera", set, typeof(Dropdown)).GetComponent<Dropdown>();
			pause.dropControl = Ui("dropControl", set, typeof(Dropdown)).GetComponent<Dropdown>();
		});
		Panel<OverViewPresenter>("Over", false, p =>
		{
			// imgBroken shows at once, while the crashed and over images start hidden.
			Img("imgBroken", p);
			Buttons(Img("imgCrashed", p, false), "btnCancel", "btnFree");
			Transform over = Img("imgOver", p, false);
			Texts(over, "txtScore", "txtCoins", "txtHightScore", "txtDistance", "txtMiss", "txtHighSpeed");
			Buttons(over, "btnRestart", "btnMenu", "btnRank", "btnLevel", "btnRate", "btnShare", "btnGame1", "btnGame2");
		});
	}

	static void Sound()
	{
		// Each scene makes its own SoundManager, whose Awake replaces Instance.
		SoundManager sound = Obj("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>();
		sound.musicAudioCSource = Obj("Music", sound.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		sound.effectAudioSource = Obj("Effects", sound.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		// The clips are empty objects that carry only names, which GetClip matches.
		sound.clips = new[] { "click", "Car_Horn2", "music_muscle" }.Select(n => new AudioClip { name = n }).ToArray();
	}

	/// <summary>A presenter on an always-active object whose first child is its panel.</summary>
	static T Panel<T>(string name, bool open, Action<Transform> fill) where T : Component
	{
		// The panel must be the presenter's first child, because ViewBase takes GetChild(0).
		GameObject presenter = Ui(name, null, typeof(T));
		GameObject panel = Ui(name + "Panel", presenter.transform);
		// fill runs before SetActive, so the contents are built whatever the open state.
		fill(panel.transform);
		panel.SetActive(open);
		// Build order is kept here, and Screen and Find take it as draw order.
		Panels.Add(panel);
		return presenter.GetComponent<T>();
	}

	static GameObject Obj(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// Passing false keeps local values, so At positions relative to the parent; a null parent
		// means the scene root.
		go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject Ui(string name, Transform parent, params Type[] types)
	{
		// RectTransform is put first, ahead of the UI components.
		return Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());
	}

	static Transform At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go.transform;
	}

	static Transform Img(string name, Transform parent, bool active = true)
	{
		GameObject go = Ui(name, parent, typeof(Image));
		// An inactive image hides its whole subtree, which is how popups start closed.
		go.SetActive(active);
		return go.transform;
	}

	static void Images(Transform parent, params string[] names)
	{
		foreach (string n in names)
			Img(n, parent);
	}

	static void Texts(Transform parent, params string[] names)
	{
		foreach (string n in names)
			Ui(n, parent, typeof(Text));
	}

	static void Buttons(Transform parent, params string[] names)
	{
		foreach (string n in names)
			Ui(n, parent, typeof(Image), typeof(Button));
	}

	/// <summary>Sets a private serialized field, as the editor does.</summary>
	static void Field(object target, string name, object value)
	{
		// Needs an instance field with that exact name; GetField gives null otherwise, and the
		// call throws.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
