using UnityEngine;

/// <summary>
/// Controls the tracking part of the inner scene: hands each found marker to its controller and
/// shows the placeholder while no marker is shown.
/// </summary>
public class ElmenyController : ALLARIABehaviour {
	public static int lastMarkerIndex;
	public static bool MarkerSearch = true;
	public static bool PlaceholderOn = true;
	public GameObject Placeholder;

	protected override void StartScene () {
		// Statics outlive a scene: a new scene searches and shows the placeholder.
		MarkerSearch = true;
		PlaceholderOn = true;
	}

	void Update () {
		Placeholder.SetActiveRecursively (PlaceholderOn);
	}

	protected override void OnTrackingFound (ALLARIABehaviour.Trackable t) {
		// Controller5 pauses the search while its video plays.
		if (!MarkerSearch)
			return;
		PlaceholderOn = false;
		t.Controller.Enabled = true;
	}

	protected override void OnTrackingLost (ALLARIABehaviour.Trackable t) {
		t.Controller.StopAudio ();
		t.Controller.Enabled = false;
		// While the search is paused, Controller5.VideoFinished shows the placeholder itself.
		if (MarkerSearch)
			PlaceholderOn = true;
	}
}
