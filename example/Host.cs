// The engine's part, and no more: builds each scene from the game's classes, runs the frames and
// hands in keys, clicks, the car's speed and the parking trigger from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Heyzap;
using StartApp;
using admob;
using Ads = UnityEngine.Advertisements.Advertisement;

/// <summary>
/// Keeps one running scene in GameObject.sceneObjects and drives it by reflection: Load builds and
/// wakes a scene, Frame sends Update, and Settle follows any LoadLevel or Quit that a script asked
/// for, so one command can chain through several loads.
/// </summary>
public class Host
{
	/// <summary>
	/// Lets Send reach private Awake, Start, Update and trigger methods; static methods are not
	/// matched, so a static method of that name is never called.
	/// </summary>
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Every level scene, both the Level ones and the two-digit ones, is built from this one list;
	/// Find, Trigger and the speed command depend on the PlayerCar and ParkingBay entries, and Fill
	/// adds whatever else the scripts' public fields need.
	/// </summary>
	static readonly (string name, Type[] parts)[] Level =
	{
		("PlayerCar", new[] { typeof(RCC_CarControllerV3), typeof(Collider) }),
		("ParkingBay", new[] { typeof(GameManager), typeof(Collider) }),
		("PartyPopper1", new[] { typeof(TriggerParticlesTimer) }),
		("PartyPopper2", new[] { typeof(TriggerParticlesTimer) }),
		("PartyPopper3", new[] { typeof(TriggerParticlesTimer) }),
		("PartyPopper4", new[] { typeof(TriggerParticlesTimer) }),
		("Cameras", new[] { typeof(CameraSwitching) }),
		("Garmenia", new[] { typeof(Garmenia) }),
	};

	/// <summary>The build order: each scene's name and its objects with their components.</summary>
	static (string name, (string name, Type[] parts)[] objects)? Scene(int index)
	{
		// Returns null for an index outside the build, which Load reports as an error. For
		// example, 5 gives "Level 4" (5 − 1), 44 gives "03" (44 − 41, padded to two digits), 27
		// and 41 both give a Loading scene, and 29 to 40 give null.
		switch (index)
		{
			case 0: return ("Main Menu", new[] { ("MainMenu", new[] { typeof(MainMenu) }) });
			case 1: return ("Level Menu", new[] { ("LevelSelection", new[] { typeof(LevelSelection) }) });
			case 27: case 41: return ("Loading", new[] { ("Loading", new[] { typeof(Loading) }) });
			case 28: return ("Credits", new[] { ("Credits", new[] { typeof(Credits), typeof(AudioSource) }) });
		}
		if (index >= 2 && index <= 26) return ("Level " + (index - 1), Level);
		if (index >= 42 && index <= 55) return ((index - 41).ToString("00"), Level);
		return null;
	}

	readonly TextWriter output;
	/// <summary>
	/// True between the enter and leave commands; while it is set, every Frame sends OnTriggerStay
	/// before Update. Load clears it, so a new scene never starts with the car already in a bay.
	/// </summary>
	bool inBay;

	/// <summary>Starts a clean engine: no scene, no saved keys, time running, no ad ready.</summary>
	public Host(TextWriter output)
	{
		this.output = output;
		// Makes float.Parse of typed commands and the numbers printed by Show the same on every
		// machine, e.g. 0.8 rather than 0,8.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// These statics outlive a Host, so each new Host resets them; otherwise one run's saved
		// keys, paused time or ad counts would carry into the next.
		GameObject.sceneObjects.Clear();
		PlayerPrefs.keys.Clear();
		Time.timeScale = 1;
		// Each Frame stands for 0.1 s before timeScale, so ten frames make one second of
		// Time.deltaTime at timeScale 1, and none pass while timeScale is 0.
		Time.unscaledDeltaTime = 0.1f;
		AudioListener.pause = false;
		Application.requestedLevel = -1;
		Application.quitRequested = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = RCC_Settings.Instance.useAccelerometerForSteering = false;
		Vungle.ready = Ads.ready = HZInterstitialAd.ready = Admob.ready = false;
		Vungle.shown = Ads.shown = HZInterstitialAd.shown = Admob.shown = StartAppWrapper.shown = 0;
		Admob.banner = null;
	}

	/// <summary>
	/// Returns the first component of type T in creation order, or default when there is none;
	/// unlike Scripts, it also looks at inactive objects.
	/// </summary>
	public T Find<T>() { return GameObject.sceneObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }

	/// <summary>Runs one typed command; false once the game has quit.</summary>
	public bool Run(string line)
	{
		output.WriteLine("> " + line);
		// Only the first word after the command is used; a missing argument becomes "", so
		// int.Parse or float.Parse throws, and the catch reports it.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var arg = words.Length > 1 ? words[1] : "";
		// Reflection wraps a script's exception in a TargetInvocationException, so the catch
		// prints the inner message; a failed command becomes one line of output, and the run goes
		// on.
		try
		{
			// A blank line gives no words, and the null then falls through to the unknown-command
			// error.
			switch (words.FirstOrDefault())
			{
				case "load": Load(int.Parse(arg)); break;
				// Stops early once a script quits, so no more Updates run after Quit; a count of
				// zero or less runs no frames.
				case "frames": for (int i = int.Parse(arg); i > 0 && !Application.quitRequested; i--) Frame(); break;
				// The key lasts exactly one frame, because Frame clears Input.pressed after
				// Update.
				case "key": Input.pressed = Enum.Parse<KeyCode>(arg); Frame(); break;
				case "click": Click(arg); break;
				// With no car in the scene, Find returns null, and the NullReferenceException is
				// reported as an error.
				case "speed": Find<RCC_CarControllerV3>().speed = float.Parse(arg); break;
				// Only sets the flag: the bay first hears of the car on the next frame's
				// OnTriggerStay, while leave sends OnTriggerExit at once.
				case "enter": inBay = true; break;
				case "leave": inBay = false; Trigger("OnTriggerExit"); break;
				case "slider": Find<GameManager>().visibilitySlider.value = float.Parse(arg); break;
				case "ready": Ready(arg); break;
				case "over": GameManager._isOver = true; break;
				case "show": Show(); break;
				default: output.WriteLine("error: unknown command: " + line); break;
			}
		}
		catch (Exception e) { output.WriteLine("error: " + (e.InnerException ?? e).Message); }
		// Turns false once Quit was called, which ends the example's read loop.
		return !Application.quitRequested;
	}

	void Ready(string network)
	{
		switch (network)
		{
			case "vungle": Vungle.ready = true; break;
			case "unityads": Ads.ready = true; break;
			case "heyzap": HZInterstitialAd.ready = true; break;
			case "admob": Admob.ready = true; break;
			default: output.WriteLine("error: unknown network: " + network); break;
		}
	}

	/// <summary>Opens scene index and presses Play, then goes on to any scene its Start asks for.</summary>
	public void Load(int index)
	{
		var scene = Scene(index);
		if (scene == null) { output.WriteLine("error: scene " + index + " is not in the build"); return; }
		GameObject.sceneObjects.Clear();
		inBay = false;
		Application.loadedLevel = index;
		Application.loadedLevelName = scene.Value.name;
		output.WriteLine("scene " + index + " " + scene.Value.name);
		foreach (var (name, parts) in scene.Value.objects)
		{
			var made = new GameObject(name);
			// Only the car is tagged, so FindGameObjectWithTag("Player") returns it.
			if (name == "PlayerCar") made.tag = "Player";
			foreach (var part in parts) made.AddComponent(part);
		}
		// Three passes in Unity's order: all fields are filled before any Awake, and every Awake
		// runs before any Start. Scripts() is taken anew for each pass, so objects that Fill
		// creates get Awake and Start but are not filled themselves, and a script disabled in
		// Awake gets no Start.
		foreach (var script in Scripts()) Fill(script);
		foreach (var script in Scripts()) Send(script, "Awake");
		foreach (var script in Scripts().Where(s => s.enabled)) Send(script, "Start");
		// Follows a LoadLevel made in Start by calling Load again; this is how a Loading scene
		// goes straight on to its target.
		Settle();
	}

	/// <summary>Fills each empty public field as the scene file would: an object of the scene with
	/// the field's name, or one of its own.</summary>
	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields that are still null are filled, so values from initializers
		// or code stay. A GameObject field takes the scene object with exactly that name, else a
		// new empty one; a single component gets a new object of its own; value types and strings
		// are left as they are.
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null) continue;
			var type = field.FieldType;
			if (type == typeof(GameObject))
				field.SetValue(script, GameObject.sceneObjects.FirstOrDefault(o => o.name == field.Name) ?? new GameObject(field.Name));
			else if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType()))
			{
				// Always three elements, named after the field: cameraList becomes cameraList0,
				// cameraList1 and cameraList2.
				var items = Array.CreateInstance(type.GetElementType(), 3);
				for (int i = 0; i < items.Length; i++) items.SetValue(new GameObject(field.Name + i).AddComponent(type.GetElementType()), i);
				field.SetValue(script, items);
			}
			else if (typeof(Component).IsAssignableFrom(type))
				field.SetValue(script, new GameObject(field.Name).AddComponent(type));
		}
	}

	static MonoBehaviour[] Scripts()
	{
		// A snapshot array, so objects created while a message is being sent don't change the list
		// being walked; scripts on inactive objects are left out, but disabled ones stay, and
		// callers filter on enabled.
		return GameObject.sceneObjects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
	}

	/// <summary>
	/// A GameObject target passes the message to each of its scripts; otherwise the instance method
	/// of that name is invoked, and nothing happens if there is none. The lookup is by name alone,
	/// so args must match the method's parameters in count.
	/// </summary>
	static void Send(object target, string message, params object[] args)
	{
		if (target is GameObject o) { foreach (var c in o.components.OfType<MonoBehaviour>()) Send(c, message, args); return; }
		target.GetType().GetMethod(message, Any)?.Invoke(target, args);
	}

	/// <summary>Sends a trigger message from the player's car to the parking bay.</summary>
	void Trigger(string message) { Send(Find<GameManager>().gameObject, message, Find<RCC_CarControllerV3>().GetComponent<Collider>()); }

	/// <summary>
	/// One frame: OnTriggerStay while in the bay, then Update to each enabled script on an active
	/// object, then the key is released, and a scene change or quit is followed.
	/// </summary>
	void Frame()
	{
		if (inBay) Trigger("OnTriggerStay");
		foreach (var script in Scripts().Where(s => s.enabled)) Send(script, "Update");
		Input.pressed = KeyCode.None;
		Settle();
	}

	/// <summary>After a frame: loads the scene a script asked for, or ends the run on Quit.</summary>
	void Settle()
	{
		// After Quit, a requested scene is no longer loaded.
		if (Application.quitRequested) { output.WriteLine("the game quit"); return; }
		var index = Application.requestedLevel;
		// Cleared before Load, so a request made in the new scene's Start is seen by the nested
		// Settle instead of being lost or repeated.
		Application.requestedLevel = -1;
		if (index >= 0) Load(index);
	}

	/// <summary>
	/// Stands for a UI button: the first script in scene order whose type is in GameManager's
	/// assembly and has a public parameterless method of that name gets the call, then one frame
	/// runs.
	/// </summary>
	void Click(string method)
	{
		var script = Scripts().FirstOrDefault(s => s.GetType().Assembly == typeof(GameManager).Assembly
			&& s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null);
		if (script == null) { output.WriteLine("error: no script of this scene has " + method); return; }
		Send(script, method);
		Frame();
	}

	void Show()
	{
		output.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", timeScale " + Time.timeScale
			+ ", sound " + (AudioListener.pause ? "paused" : "on") + ", steering wheel " + RCC_Settings.Instance.useSteeringWheelForSteering
			+ ", accelerometer " + RCC_Settings.Instance.useAccelerometerForSteering);
		output.WriteLine("GameManager: mission " + GameManager._isMission + ", complete " + GameManager._isComplete + ", over " + GameManager._isOver);
		output.WriteLine("saved: " + string.Join(", ", PlayerPrefs.keys.Select(k => k.Key + "=" + k.Value)));
		// A null banner prints as "none".
		output.WriteLine("banner " + (Admob.banner ?? "none") + "; interstitials: vungle " + Vungle.shown + ", unityads " + Ads.shown
			+ ", heyzap " + HZInterstitialAd.shown + ", admob " + Admob.shown + ", startapp " + StartAppWrapper.shown);
		foreach (var o in GameObject.sceneObjects)
			output.WriteLine("  " + o.name + (o.activeSelf ? "" : " (inactive)") + string.Concat(o.components.Where(c => !(c is Transform)).Select(State)));
	}

	/// <summary>
	/// The first matching case wins, and a disabled behaviour gets "disabled" added. For example, a
	/// disabled TriggerParticlesTimer gives " | TriggerParticlesTimer disabled", and a Collider
	/// gives " | Collider".
	/// </summary>
	static string State(Component c)
	{
		string state;
		switch (c)
		{
			case UITweener t: state = t.shown ? "shown" : "hidden"; break;
			case UISlider s: state = "value " + s.value; break;
			case UISprite s: state = "fill " + s.fillAmount; break;
			case Camera k: state = "far " + k.farClipPlane; break;
			case AudioSource a: state = a.isPlaying ? "playing" : "stopped"; break;
			case RCC_CarControllerV3 r: state = "speed " + r.speed; break;
			default: state = ""; break;
		}
		if (c is Behaviour b && !b.enabled) state = (state + " disabled").Trim();
		return " | " + c.GetType().Name + (state == "" ? "" : " " + state);
	}
}
