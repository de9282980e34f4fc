/*
 * Plays a movie texture on VideoPlane, with audio, each time this marker is newly tracked. When
 * the movie ends it swaps the plane for RootObject and turns on one of two animations at random. A
 * tap released on the object named "AtivPC_Prefab" opens the popup while the marker is enabled.
 * The flags videoPlaying and videoFinished link StopAudio, OnStateChanged and VideoFinished,
 * together with the static ElmenyController fields lastMarkerIndex and MarkerSearch. Start wires
 * the button clicks and the movie's finish event, then applies the untracked layout.
 */
using UnityEngine;
using System;

public class Controller5 : TrackableController
{
	public GameObject RootObject=null;
	public GameObject GUIObject=null;
	public GameObject animation1=null;
	public GameObject animation2=null;
	public GameObject PopupPanel = null;
	public GameObject PopupBg = null;
	public GameObject InfoText = null;
	public GameObject InfoButton = null;
	public GameObject CloseButton = null;
	public GameObject WebshopButton = null;
	public GameObject VideoPlane=null;
	public Material VideoMaterial=null;
	
	/// <summary>
	/// Set only by StopAudio. When true, OnStateChanged does not restart the movie on the next
	/// detection.
	/// </summary>
	private bool videoPlaying=false;
	/// <summary>
	/// Cleared when playback starts and set in VideoFinished. Together with videoPlaying it decides
	/// whether a re-detected marker goes straight to RootObject.
	/// </summary>
	private bool videoFinished=false;
	protected override void Start(){
		base.Start();
		ElmenyController.lastMarkerIndex=	5;
		UIEventListener.Get (InfoButton).onClick+=InfoClicked;
		UIEventListener.Get (InfoText).onClick+=InfoClicked;
		UIEventListener.Get (WebshopButton).onClick += WebshopClicked;
		UIEventListener.Get (CloseButton).onClick += CloseClicked;
		// Subscribed once here, so VideoFinished runs once per finished video.
		this.GetComponent<MobileMovieTexture> ().onFinished += VideoFinished;
		// Passing false hides RootObject, and also GUIObject unless the movie is playing, so the
		// scene starts in its untracked layout.
		OnStateChanged (false);
	}
	protected override void Update(){
		base.Update ();
		foreach (Touch touch in Input.touches){
			Debug.Log("Touch");
			// Only the Ended phase is handled, so each tap raycasts once. Camera.main is null when
			// no camera carries the MainCamera tag.
			if (touch.phase == TouchPhase.Ended && Camera.main!=null) {
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						Debug.Log("RayCast");
						if(GameObject.Find("AtivPC_Prefab") != null && GameObject.Find("AtivPC_Prefab").Equals(hit.transform.gameObject)){
							Debug.Log("eltalaltal valamit AtivPC");
							if(Enabled){
								PopupPanel.SetActiveRecursively(true);
								RootObject.audio.Play();
							}
						}
					}
				}
			
		}
	}
	
	public override void StopAudio(){
		videoPlaying = false;
		// When the movie is still running and marker 5 was the last one detected, playback is kept
		// and videoPlaying is set.
		if (this.GetComponent<MobileMovieTexture>().isPlaying && ElmenyController.lastMarkerIndex == 5) {
			Debug.Log ("Ne álltsd le a videót!!!");
			videoPlaying = true;
		}
		if (this != null && !videoPlaying) {
			GetComponent<MobileMovieTexture>().Stop();
			audio.Stop ();
		}
	}
	
	protected override void OnGUI(){
		base.OnGUI ();
	}

	protected override void OnStateChanged (bool state)
	{
		base.OnStateChanged (state);
		if (this == null) {
			return;		
		}
		if (RootObject != null) {
			RootObject.SetActiveRecursively(false);
		}
		// On losing tracking the GUI is left as it is while the movie still plays. It is hidden
		// only once playback has stopped.
		if (state || !this.GetComponent<MobileMovieTexture>().isPlaying) {
			if (GUIObject != null) {
				GUIObject.SetActiveRecursively (state);
			}
		}
		if (state) {
			if (PopupPanel != null) {
				PopupPanel.SetActiveRecursively(false);
			}		
			if (InfoText != null) {
				InfoText.GetComponent<UISprite> ().spriteName = "device_info_05";
			}
			if (PopupBg != null) {
				PopupBg.GetComponent<UISprite> ().spriteName = "popup_05";
			}
			// On a normal detection videoPlaying is false, so the movie starts from Play,
			// videoFinished is reset and marker search is disabled until VideoFinished turns it
			// back on.
			if (!videoPlaying) {
				ElmenyController.lastMarkerIndex = 5;
				VideoPlane.SetActiveRecursively (true);
				VideoPlane.renderer.material = VideoMaterial;
				this.GetComponent<MobileMovieTexture> ().Play ();
				videoFinished = false;
				audio.Play ();
				ElmenyController.MarkerSearch = false;
				ALLARIABehaviour.SendMessageOut ("TrackEvent", "Anim05");
			} else if (ElmenyController.lastMarkerIndex == 5 && videoFinished) {
				RootObject.SetActiveRecursively (true);
			}
		}
	}
	
	void VideoFinished(MobileMovieTexture sender){
		videoFinished = true;
		ElmenyController.MarkerSearch = true;
		// When playback ends while the marker is not tracked, the GUI is hidden and PlaceholderOn
		// is set. Otherwise the plane gives way to RootObject.
		if(!Enabled){
		GUIObject.SetActiveRecursively(false);
		ElmenyController.PlaceholderOn = true;
		}else{
		RootObject.SetActiveRecursively (true);
		VideoPlane.SetActiveRecursively (false);
		// The integer overload of Random.Range excludes its maximum, so i is 0 or 1. For example,
		// 1 shows animation1 and 0 shows animation2.
		int i = UnityEngine.Random.Range (0, 2);
		if (i == 1) {
			animation1.SetActiveRecursively (true);
			animation2.SetActiveRecursively (false);
		} else {
			animation1.SetActiveRecursively (false);
			animation2.SetActiveRecursively (true);
		}
		}
	}
	
	void InfoClicked(GameObject o){
		PopupPanel.SetActiveRecursively (true);
	}
	void WebshopClicked(GameObject o){
		// Acts only while lastMarkerIndex is 5. The same link is sent under three message names.
		if (ElmenyController.lastMarkerIndex == 5)
		{
			Debug.Log ("webshop clicked");
			string str = "https://shop.example/webapp/wcs/stores/ProductDisplay?catalogId=2001&storeId=2001&langId=-11&productId=547074";
			ALLARIABehaviour.SendMessageOut ("Webshop", str);
			ALLARIABehaviour.SendMessageOut ("TrackEvent", "Webshop");
			ALLARIABehaviour.SendMessageOut ("Open", str);			
		}
	}
					
	void CloseClicked(GameObject o){
		PopupPanel.SetActiveRecursively (false);
	}
		
}
