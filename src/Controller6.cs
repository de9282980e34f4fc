/*
 * Shows this marker's GUI and RootObject on detection, plays a movie texture with audio on
 * RootObject using ViviMaterial, and reports "Anim06". Losing tracking stops that audio and movie.
 * Playback finishing or the info button opens the popup, and close hides it. Start wires the
 * handlers, then calls OnStateChanged(false).
 */
using UnityEngine;

public class Controller6 : TrackableController
{
	public GameObject RootObject=null;
	public GameObject GUIObject=null;
	public Controller4 TVController=null;
	public GameObject PopupPanel = null;
	public GameObject PopupBg = null;
	public GameObject InfoText = null;
	public GameObject InfoButton = null;
	public GameObject CloseButton = null;
	public GameObject WebshopButton = null;
	
	public GameObject VideoPlane=null;
	public Material VideoMaterial=null;
	public Material ViviMaterial=null;
	
	protected override void Start(){
		base.Start ();
		ElmenyController.lastMarkerIndex=6;
		UIEventListener.Get (InfoButton).onClick+=InfoClicked;
		UIEventListener.Get (InfoText).onClick+=InfoClicked;
		UIEventListener.Get (WebshopButton).onClick += WebshopClicked;
		UIEventListener.Get (CloseButton).onClick += CloseClicked;
		
		// Subscribed once here, so ViviFinished runs once per finished playback.
		RootObject.GetComponent<MobileMovieTexture> ().onFinished += ViviFinished;
		
		// The false path stops RootObject's audio and movie, so RootObject must be assigned before
		// Start runs.
		OnStateChanged (false);
	}
	protected override void Update(){
		base.Update ();
	}
	protected override void OnGUI(){
		base.OnGUI ();	
	}
	protected override void OnStateChanged (bool state)
	{
		base.OnStateChanged (state);
		if (RootObject != null) {
			RootObject.SetActiveRecursively(false);
		}
		if (state) {
			if (GUIObject != null) {
				GUIObject.SetActiveRecursively (PopupPanel.active || GUIObject.active);
				VideoPlane.SetActiveRecursively(false);
			}	
		}
		if(state){
			// Set on every detection so that the guard in WebshopClicked passes only after this
			// marker was the last one tracked.
			ElmenyController.lastMarkerIndex=6;
			if (PopupPanel != null) {
				PopupPanel.SetActiveRecursively(false);
			}		
			if (InfoText != null) {
				InfoText.GetComponent<UISprite> ().spriteName = "device_info_06";
			}
			if (PopupBg != null) {
				PopupBg.GetComponent<UISprite> ().spriteName = "popup_06";
			}
			// RootObject was deactivated at the top of this method. Reactivating it here means a
			// tracked marker ends with it active.
			if(RootObject != null){
				RootObject.SetActiveRecursively(true);
			}
			if(GUIObject != null){
				GUIObject.SetActiveRecursively(true);				
			}
			if(VideoPlane != null){
				VideoPlane.SetActiveRecursively(false);				
			}
			if(PopupPanel != null){
				PopupPanel.SetActiveRecursively(false);				
			}
			// The movie starts on every detection. ViviFinished opens the popup once that playback
			// ends.
			if(RootObject != null){
				RootObject.renderer.material = ViviMaterial;
				RootObject.GetComponent<MobileMovieTexture> ().Play ();
				RootObject.audio.Play();
			}
			ALLARIABehaviour.SendMessageOut ("TrackEvent", "Anim06");
		}else{
			// Losing tracking stops both audio and movie, so nothing keeps playing while the
			// marker is lost.
			RootObject.audio.Stop();
			RootObject.GetComponent<MobileMovieTexture> ().Stop ();
		}
	}
	void ViviFinished(MobileMovieTexture m){
		PopupPanel.SetActiveRecursively (true);
	}
	void InfoClicked(GameObject o){
		PopupPanel.SetActiveRecursively (true);
	}
	void WebshopClicked(GameObject o){
		// The link is sent only while lastMarkerIndex is 6, under three message names.
		if (ElmenyController.lastMarkerIndex == 6)
		{
			Debug.Log ("webshop clicked");
			string str = "https://shop.example";
			ALLARIABehaviour.SendMessageOut ("Webshop", str);
			ALLARIABehaviour.SendMessageOut ("TrackEvent", "Webshop");
			ALLARIABehaviour.SendMessageOut ("Open", str);
		}
	}
						
	void CloseClicked(GameObject o){
		PopupPanel.SetActiveRecursively (false);
	}
}
