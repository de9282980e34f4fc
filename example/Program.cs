// The example: plays the engine's and the Android app's part for the scripts in src. It builds the
// scenes' objects in code, starts LoaderScene, then reads typed host events from standard input,
// one a line, each followed by one frame (see README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Builders must be registered before LoadLevel looks them up in Engine.Scenes.
Host.Register();
Application.LoadLevel("LoaderScene");
Engine.Step();
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		Host.Handle(line);
	} catch (Exception e) {
		// Reflection wraps a script's exception, so its inner message is printed. A failed line
		// runs no frames, and reading goes on with the next line.
		Console.WriteLine("error: " + (e.InnerException ?? e).Message);
	}
}

public static class Host
{
	/// <summary>
	/// Each name must be a public field of every controller type that Controller builds, or
	/// GetField gives null and SetValue throws.
	/// </summary>
	static readonly string[] guiNames = { "GUIObject", "InfoButton", "InfoText", "WebshopButton", "PopupPanel", "PopupBg", "CloseButton" };

	public static void Register()
	{
		// A fixed frame time of 0.1 s: a movie of length 3 ends after 30 frames, and one of length
		// 2 after 20.
		Time.deltaTime = 0.1f;
		Engine.Scenes["LoaderScene"] = () => new GameObject("Loader").AddComponent<SceneLoader>();
		Engine.Scenes["InnerScene"] = BuildInnerScene;
	}

	static void BuildInnerScene()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Inner").AddComponent<InnerViewController>().trackables = new ALLARIABehaviour.Trackable[0];
		ElmenyController elmeny = new GameObject("Elmeny").AddComponent<ElmenyController>();
		elmeny.Placeholder = new GameObject("Placeholder");

		// One GUI that both controllers share.
		GameObject gui = new GameObject("GUIObject");
		// Parenting under GUIObject and PopupPanel lets SetActiveRecursively on either one reach
		// these children.
		Child("InfoButton", gui);
		Child("InfoText", gui).AddComponent<UISprite>();
		Child("WebshopButton", gui);
		GameObject popup = Child("PopupPanel", gui);
		Child("PopupBg", popup).AddComponent<UISprite>();
		Child("CloseButton", popup);

		Controller5 c5 = Controller<Controller5>("Controller5");
		c5.gameObject.AddComponent<MobileMovieTexture>().length = 3;
		c5.gameObject.AddComponent<AudioSource>();
		c5.RootObject = new GameObject("RootObject5");
		c5.RootObject.AddComponent<AudioSource>();
		c5.animation1 = Child("animation1", c5.RootObject);
		c5.animation2 = Child("animation2", c5.RootObject);
		// Touch coordinates, origin bottom left: a GUI tap at (384, 612) becomes y 1024 − 612 =
		// 412, which is inside 312 to 512.
		Child("AtivPC_Prefab", c5.RootObject).AddComponent<Collider>().rect = new Rect(284, 312, 200, 200);
		c5.VideoPlane = new GameObject("VideoPlane5");
		c5.VideoPlane.AddComponent<Renderer>();
		c5.VideoMaterial = new Material { name = "VideoMaterial5" };

		Controller6 c6 = Controller<Controller6>("Controller6");
		c6.RootObject = new GameObject("RootObject6");
		c6.RootObject.AddComponent<Renderer>();
		c6.RootObject.AddComponent<AudioSource>();
		c6.RootObject.AddComponent<MobileMovieTexture>().length = 2;
		c6.VideoPlane = new GameObject("VideoPlane6");
		c6.VideoMaterial = new Material { name = "VideoMaterial6" };
		c6.ViviMaterial = new Material { name = "ViviMaterial" };

		// Each pair links the object that found and lost events name to the controller it hands
		// over to.
		elmeny.trackables = new[] { Target("ImageTarget5", "marker05", c5), Target("ImageTarget6", "marker06", c6) };
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A marker's controller, its GUI fields pointed at the shared GUI by name, as the scene file does.
	static T Controller<T>(string name) where T : TrackableController, new()
	{
		T controller = new GameObject(name).AddComponent<T>();
		// GetObjects returns null for an inactive or missing name; at build time all GUI objects
		// are new and so active.
		foreach (var o in ALLARIABehaviour.GetObjects(guiNames))
			typeof(T).GetField(o.Key).SetValue(controller, o.Value);
		return controller;
	}

	static ALLARIABehaviour.Trackable Target(string name, string trackableName, TrackableController controller)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TrackableBehaviour>().TrackableName = trackableName;
		return new ALLARIABehaviour.Trackable { ImageTarget = go, Controller = controller };
	}

	// Any object of that name, active or not, as the host sees the scene.
	public static GameObject Find(string name)
	{
		// Unlike GameObject.Find, this includes inactive objects and throws on a missing name,
		// which the main loop prints as an error.
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null)
			throw new ArgumentException("no object " + name);
		return go;
	}

	public static void Handle(string line)
	{
		// A blank line has no first word, so it falls to the default case and is reported as
		// unknown.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w.FirstOrDefault()) {
		case "frames":
			frames = int.Parse(w[1]);
			break;
		case "load":
			// Only sets the request; the loader acts on it during the frame that follows.
			PlayerPrefs.SetString("SceneNameToLoad", w[1]);
			PlayerPrefs.SetInt("ChangeScene", 1);
			break;
		case "send":
			// Calls the named public method on every component of the object that has one, passing
			// the remaining words as strings.
			foreach (Component c in Find(w[1]).GetComponents<Component>()) {
				MethodInfo m = c.GetType().GetMethod(w[2], BindingFlags.Instance | BindingFlags.Public);
				if (m != null)
					m.Invoke(c, w.Skip(3).ToArray<object>());
			}
			break;
		case "found":
		case "lost":
			// The status handlers run at once, inside SetStatus, before the frame below.
			Find(w[1]).GetComponent<TrackableBehaviour>().SetStatus(w[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			break;
		case "click":
			Find(w[1]).GetComponent<UIEventListener>().Click();
			break;
		case "tap":
			// The tap lives only for the next frame, since Step clears it at the end.
			Engine.Tap(float.Parse(w[1]), float.Parse(w[2]));
			break;
		case "show":
			Show();
			break;
		default:
			throw new ArgumentException("unknown event: " + line);
		}
		// Every event, show included, is followed by at least one frame, unless frames gave 0 or
		// less.
		for (int i = 0; i < frames; i++)
			Engine.Step();
	}

	static void Show()
	{
		Console.WriteLine("level: " + Application.loadedLevelName + "; LoadedScene: " + PlayerPrefs.GetString("LoadedScene") + "; Command: " + PlayerPrefs.GetString("Command"));
		Console.WriteLine("active: " + string.Join(", ", Engine.Objects.Where(o => o.active).Select(o => o.name
			+ (o.GetComponent<UISprite>() != null ? " [sprite " + o.GetComponent<UISprite>().spriteName + "]" : "")
			+ (o.renderer != null && o.renderer.material != null ? " [material " + o.renderer.material.name + "]" : ""))));
		Console.WriteLine("movies playing: " + string.Join(", ", Engine.Objects.Where(o => o.GetComponent<MobileMovieTexture>() != null && o.GetComponent<MobileMovieTexture>().isPlaying).Select(o => o.name)));
		// Drawn holds only the last frame's OnGUI pass, since Step clears it before that pass.
		Console.WriteLine("drawn: " + string.Join(", ", Engine.Drawn.Select(d => d.texture.name + " at " + d.rect.x + "," + d.rect.y + " " + d.rect.width + "x" + d.rect.height)));
	}
}
