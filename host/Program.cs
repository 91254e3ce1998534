// Host: plays the Unity player's part. Loads build index 0, runs frames of 1/30 s and turns
// typed commands into taps, tilts and the physics' contact reports. It holds no game rules.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Runs start-up, then reads one command per line until standard input ends or Engine.quit
	/// turns true; the flag is checked before each read.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		Scenes.Register();
		// Register must come first, since it adds the prefabs and the Garage builder that this
		// load uses.
		Engine.Load("Garage");
		// One frame is run before any command is read.
		Engine.Step();
	}

	/// <summary>Runs one command; an input event is followed by two frames, so that a scene it
	/// loads has started.</summary>
	public static void Run(string line)
	{
		// Empty entries are dropped, so runs of spaces count as one and a blank line gives no
		// words.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// With only the command word, arg is empty; "wait" alone then fails in Number and the
		// catch reports it.
		string arg = words.Length > 1 ? words[1] : "";
		try
		{
			switch (words.FirstOrDefault())
			{
				// Only a blank line gets here, and it returns without running frames.
				case null:
					return;
				// tap sends pointer down, pointer up and then the click; press sends only down and
				// release only up, so a button can stay held across waits.
				case "tap":
				case "press":
				case "release":
					// Find prints a message and gives null when no active button has the name; the
					// command then ends with no frames run.
					Button button = Find<Button>(arg);
					if (button == null)
						return;
					// Handlers on the button and its active children all get a fresh
					// PointerEventData.
					if (words[0] != "release")
						foreach (IPointerDownHandler h in button.gameObject.GetComponentsInChildren<IPointerDownHandler>(false))
							h.OnPointerDown(new PointerEventData());
					if (words[0] != "press")
						foreach (IPointerUpHandler h in button.gameObject.GetComponentsInChildren<IPointerUpHandler>(false))
							h.OnPointerUp(new PointerEventData());
					// Only tap invokes onClick, after down and up, so click listeners run last.
					if (words[0] == "tap")
						button.onClick.Invoke();
					break;
				case "pick":
					Dropdown drop = Find<Dropdown>(arg);
					if (drop != null)
						drop.value = int.Parse(words[2]);
					break;
				case "tilt":
					// Sets only x, which LineCarControl doubles and clamps to -1..1 as steering:
					// tilt 0.3 gives steer 0.6.
					Input.acceleration = new Vector3(Number(arg), 0, 0);
					break;
				case "wait":
					// Frames are seconds divided by Engine.FrameTime, rounded; at 1/30 s, "wait
					// 1.5" runs 45 frames. It stops early on Engine.quit and skips the two extra
					// frames.
					for (int i = (int)Math.Round(Number(arg) / Engine.FrameTime); i > 0 && !Engine.quit; i--)
						Engine.Step();
					return;
				case "pass":
				case "crash":
					// player is null outside a race or before GamePlay.Start has made the vehicle.
					LineCarControl player = GameMgr.Instance == null ? null : GameMgr.Instance.lineCarControl;
					// crash takes the nearest AI car anywhere; pass takes the nearest one with
					// greater z, so a pass needs a car ahead of the player.
					GameObject ai = player == null || player.gameObject.activeInHierarchy == false || PoolW.Instance == null ? null : PoolW.Instance.onRoad
						.Where(c => words[0] == "crash" || c.transform.position.z > player.transform.position.z)
						.OrderBy(c => Vector3.Distance(c.transform.position, player.transform.position)).FirstOrDefault();
					if (ai == null)
					{
						Console.WriteLine("No AI car on the road");
						return;
					}
					// A pass is the AI car's collider leaving the score trigger, which
					// TriggerScoreCar counts only for cars in onRoad.
					if (words[0] == "pass")
						GameMgr.Instance.triggerScoreCar.SendMessage("OnTriggerExit", ai.GetComponent<Collider>());
					else
					{
						// Each side gets the contact, as physics would report it to both; the
						// player's handler ends the race.
						player.gameObject.SendMessage("OnCollisionEnter", new Collision(ai));
						ai.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
					}
					break;
				case "screen":
					Screen();
					return;
				case "quit":
					Application.Quit();
					return;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					return;
			}
		}
		catch (Exception e)
		{
			// Any exception is reported, and the two frames below still run.
			Engine.Report(e);
		}
		Engine.Step();
		Engine.Step();
	}

	static float Number(string s)
	{
		// The invariant culture makes '.' the decimal separator whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string OnOff(bool on)
	{
		return on ? "on" : "off";
	}

	/// <summary>The active one with that name drawn on top: the last in the scene's order.</summary>
	static T Find<T>(string name) where T : Component
	{
		// Objects lacking a T are skipped, so a same-named object of another kind does not hide
		// the match.
		T found = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
		if (found == null)
			Console.WriteLine("No active " + typeof(T).Name.ToLower() + " named " + name);
		return found;
	}

	/// <summary>Prints what a player would see and hear: the open panels, the music, the garage's
	/// preview vehicle and, in a race, the player's vehicle and the road.</summary>
	public static void Screen()
	{
		Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// Only open panels are listed, in Scenes.Panels order.
		foreach (GameObject panel in Scenes.Panels.Where(p => p.activeInHierarchy))
		{
			Console.WriteLine("[" + panel.name + "]");
			// Skip(1) drops the panel itself; inactive children and their subtrees are left out.
			foreach (Transform t in panel.GetComponentsInChildren<Transform>(false).Skip(1))
			{
				GameObject go = t.gameObject;
				// Each child prints as one kind, checked as button, text, dropdown, then image, so
				// a button (which also has an Image) prints as a button. An image shows its fill
				// only below 1.
				if (go.GetComponent<Button>() != null)
					Console.WriteLine("  button " + go.name);
				else if (go.GetComponent<Text>() != null)
					Console.WriteLine("  text " + go.name + ": " + go.GetComponent<Text>().text);
				else if (go.GetComponent<Dropdown>() != null)
					Console.WriteLine("  dropdown " + go.name + ": " + go.GetComponent<Dropdown>().value);
				else if (go.GetComponent<Image>() != null)
					Console.WriteLine("  image " + go.name + (go.GetComponent<Image>().fillAmount < 1 ? " fill " + go.GetComponent<Image>().fillAmount.ToString("0.00") : ""));
			}
		}
		if (SoundManager.Instance != null)
			Console.WriteLine("music " + (SoundManager.Instance.musicAudioCSource.isPlaying ? "playing" : "stopped"));
		// The preview comes from the first CarsViewPresenter found, and only if its current
		// vehicle object is active.
		CarsViewPresenter cars = UnityEngine.Object.FindObjectsOfType<CarsViewPresenter>().FirstOrDefault();
		if (cars != null && cars.CurrCarObj != null && cars.CurrCarObj.activeInHierarchy)
			Console.WriteLine("preview " + cars.CurrCarObj.name + ", paint " + cars.CurrCarObj.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor"));
		// Race lines print only when a GamePlay exists and has handed GameMgr a vehicle.
		if (UnityEngine.Object.FindObjectsOfType<GamePlay>().Length == 0 || GameMgr.Instance.lineCarControl == null)
			return;
		LineCarControl car = GameMgr.Instance.lineCarControl;
		Console.WriteLine("vehicle " + car.name + " at " + car.transform.position + ", speed " + (int)car.CurrentSpeed + ", camera on " + GameMgr.Instance.tran.parent.name + "/" + GameMgr.Instance.tran.name
			+ ", flame " + OnOff(car.flame.activeSelf) + ", rear light " + OnOff(car.rearLight.activeSelf) + ", mirror " + OnOff(car.backCamera.enabled));
		// AI cars are listed from back to front along the road.
		foreach (GameObject ai in PoolW.Instance.onRoad.OrderBy(c => c.transform.position.z))
			Console.WriteLine("ai car at " + ai.transform.position);
	}
}
