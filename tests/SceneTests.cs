/*
 * Drives the example's scenes through Host.Handle lines and checks which objects are active, the
 * PlayerPrefs keys and the recorded Android calls. Each test begins with Start, which resets the
 * screen size, registers and loads a scene, and runs one frame so every Start method has run. It
 * then clears the Android calls that this frame made. Engine, PlayerPrefs and ElmenyController's
 * statics outlive a test, so each test relies on the scene load to rebuild objects and on tests
 * running one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// What the scenes do, through the example's scenes, its typed host events and the frame step.
public class SceneTests
{
	const string Activity = "com.quarito.BrirenixXmas.UnityActivity.";
	const string Shop5 = "https://shop.example/webapp/wcs/stores/ProductDisplay?catalogId=2001&storeId=2001&langId=-11&productId=547074";

	static void Start(string scene)
	{
		Screen.width = 768;
		Screen.height = 1024;
		Host.Register();
		Application.LoadLevel(scene);
		Engine.Step();
		Engine.AndroidCalls.Clear();
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Handle(line);
	}

	static bool Active(string name)
	{
		return Host.Find(name).active;
	}

	static T Get<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	[Fact]
	public void LoaderDrawsTheSplashCentredAndLoadsTheAskedScene()
	{
		Start("LoaderScene");
		Assert.Equal(("splash_screen", 84f, 312f), (Engine.Drawn[0].texture.name, Engine.Drawn[0].rect.x, Engine.Drawn[0].rect.y));
		Run("load InnerScene");
		Assert.Equal("InnerScene", Application.loadedLevelName);
		// GetInt's default of 1 means this passes only if the key was written back as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ChangeScene", 1));
		Start("LoaderScene");
		// ChangeScene is still 0, so frames alone keep the loader.
		Run("frames 2");
		Assert.Equal("LoaderScene", Application.loadedLevelName);
		Run("send Loader LoadSceneNow InnerScene");
		Assert.Equal("InnerScene", Application.loadedLevelName);
	}

	[Fact]
	public void StartedSceneTellsTheAppItIsLoaded()
	{
		PlayerPrefs.SetString("LoadedScene", "");
		PlayerPrefs.SetString("Command", "");
		Start("InnerScene");
		Assert.Equal("InnerScene", PlayerPrefs.GetString("LoadedScene"));
		Assert.Equal("SceneLoaded", PlayerPrefs.GetString("Command"));
	}

	[Fact]
	public void BackButtonReturnsToTheApp()
	{
		Start("InnerScene");
		// A tap mid-screen does nothing; only the one near the top left, in GUI coordinates, hits
		// the back button.
		Run("tap 400 600");
		Assert.Empty(Engine.AndroidCalls);
		Assert.Equal("InnerScene", Application.loadedLevelName);
		Run("tap 10 10");
		Assert.Equal(new[] { "com.quarito.BeldaNo.UnityActivity.Back()" }, Engine.AndroidCalls);
		Assert.Equal("LoaderScene", Application.loadedLevelName);
	}

	[Fact]
	public void TrackingHandsFoundMarkersToTheirControllers()
	{
		Start("InnerScene");
		Assert.True(Active("Placeholder"));
		// Marker 5's video pauses the search, so marker 6 is ignored.
		Run("found ImageTarget5", "found ImageTarget6");
		Assert.True(Get<Controller5>("Controller5").Enabled);
		Assert.False(Get<Controller6>("Controller6").Enabled);
		Assert.False(Active("Placeholder"));
		// Marker 6 is still tracked: losing marker 5 stays silent.
		Run("lost ImageTarget5");
		Assert.True(Get<Controller5>("Controller5").Enabled);
		// 30 frames of 0.1 s reach marker 5's 3-second movie, so the search resumes before marker
		// 6 is found again.
		Run("lost ImageTarget6", "frames 30", "found ImageTarget6", "lost ImageTarget6");
		Assert.False(Get<Controller6>("Controller6").Enabled);
		Assert.True(Active("Placeholder"));
	}

	[Fact]
	public void Marker5PlaysItsVideoThenOneAnimation()
	{
		Start("InnerScene");
		MobileMovieTexture movie = Get<MobileMovieTexture>("Controller5");
		Run("found ImageTarget5");
		Assert.Equal(new[] { Activity + "TrackEvent(Anim05)" }, Engine.AndroidCalls);
		Assert.True(movie.isPlaying);
		Assert.False(ElmenyController.MarkerSearch);
		Run("frames 30");
		Assert.True(ElmenyController.MarkerSearch);
		// The test checks only that exactly one of the two is active, not which one.
		Assert.NotEqual(Active("animation1"), Active("animation2"));
		Assert.False(Active("VideoPlane5"));
		Run("lost ImageTarget5", "found ImageTarget5");
		Assert.True(movie.isPlaying);
		Assert.True(Active("VideoPlane5"));
		// Finding the marker twice must leave one finished handler, not one per find.
		Assert.Single(movie.onFinished.GetInvocationList());
	}

	[Fact]
	public void Marker5PopupAndShop()
	{
		Start("InnerScene");
		Run("found ImageTarget5", "frames 30", "click InfoButton");
		Assert.True(Active("PopupPanel"));
		Run("click CloseButton");
		Assert.False(Active("PopupPanel"));
		// In touch coordinates this is y 1024 − 612 = 412, inside AtivPC_Prefab's collider
		// rectangle.
		Run("tap 384 612");
		Assert.True(Active("PopupPanel"));
		Engine.AndroidCalls.Clear();
		Run("click WebshopButton");
		// Substring drops the activity prefix before the three calls are compared in order.
		Assert.Equal(new[] { "Webshop(" + Shop5 + ")", "TrackEvent(Webshop)", "Open(" + Shop5 + ")" }, Engine.AndroidCalls.Select(c => c.Substring(Activity.Length)));
	}

	[Fact]
	public void Marker5LostDuringItsVideoKeepsTheGuiUntilTheEnd()
	{
		Start("InnerScene");
		Run("found ImageTarget5", "lost ImageTarget5");
		Assert.True(Active("GUIObject"));
		Assert.False(Active("Placeholder"));
		// The GUI and the placeholder change only when the 30-frame video ends.
		Run("frames 30");
		Assert.False(Active("GUIObject"));
		Assert.True(Active("Placeholder"));
	}

	[Fact]
	public void Marker6PlaysItsMovieThenOpensThePopup()
	{
		Start("InnerScene");
		MobileMovieTexture movie = Get<MobileMovieTexture>("RootObject6");
		Run("found ImageTarget6");
		Assert.Equal(new[] { Activity + "TrackEvent(Anim06)" }, Engine.AndroidCalls);
		Assert.Equal("ViviMaterial", Host.Find("RootObject6").renderer.material.name);
		Assert.True(movie.isPlaying);
		Run("lost ImageTarget6");
		Assert.False(movie.isPlaying);
		Assert.False(Get<AudioSource>("RootObject6").isPlaying);
		// 20 frames of 0.1 s cover the movie's length of 2 that Program.cs sets.
		Run("found ImageTarget6", "frames 20");
		Assert.True(Active("PopupPanel"));
		Run("click WebshopButton");
		Assert.Contains(Activity + "Open(https://shop.example)", Engine.AndroidCalls);
		// With marker 5 shown, the shared webshop button must no longer open marker 6's address.
		Run("lost ImageTarget6", "found ImageTarget5");
		Engine.AndroidCalls.Clear();
		Run("click WebshopButton");
		Assert.DoesNotContain(Activity + "Open(https://shop.example)", Engine.AndroidCalls);
	}
}
