/*
 * Base class for scenes that react to image-target tracking. At Start it wraps each configured
 * trackable in a handler and registers that handler on the target's TrackableBehaviour, so tracker
 * status changes come back to the subclass as found or lost calls. StartScene runs after every
 * handler is registered, and SceneLoaded then records the scene in PlayerPrefs. Static helpers
 * call methods of an Android Java class and look up scene objects by name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Super class for Behaviours which react to the tracking of image targets.
/// The display name will be the name of the image as declared in the Image Library
/// 
/// AndroidJavaClass jc
/// Trackable [] trackables
/// 
/// </summary>
public abstract class ALLARIABehaviour : MonoBehaviour {
	/// <summary>
	/// Created by BackToNative when it has not been assigned in the inspector.
	/// </summary>
	public AndroidJavaClass jc;
	//NOTE: adding, changing or removing any objects will result in changing these indexes!
	[System.Serializable]
	public class Trackable{
		public GameObject ImageTarget;
		public TrackableController Controller;
		public string Name{
			get {
				return ImageTarget.GetComponent<TrackableBehaviour>().TrackableName;
			}
		}
	}
	public Trackable[] trackables;
	
	private TrackableBehaviour [] trackableBehaviours;

	/// <summary>
	/// Carries the owning behaviour and its Trackable, so each tracker callback can report which
	/// element changed.
	/// </summary>
	private class CustomTrackableEventHandler : ITrackableEventHandler
	{
		public TrackableBehaviour TrackableBehaviour { get; set;}
		public ALLARIABehaviour Parent { get; set;}
		public Trackable TrackableElement { get; set;}


		#region ITrackableEventHandler implementation
		
		public void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
		{
			Debug.Log ("Custom trackable state changed");
			// DETECTED and TRACKED count as found; any other new status is reported as lost.
			if(newStatus == TrackableBehaviour.Status.DETECTED ||
			   newStatus == TrackableBehaviour.Status.TRACKED){
				Parent.OnTrackableFound(TrackableElement);
			}else{
				Parent.OnTrackableLost(TrackableElement);
			}
			
		}
		
		#endregion
	}	
	private CustomTrackableEventHandler [] trackableEventHandlers;
	
	private bool tracking;
	
	abstract protected void StartScene ();
	abstract protected void OnTrackingLost(Trackable t);
	abstract protected void OnTrackingFound(Trackable t);
	
	// Use this for initialization
	void Start () {
		Debug.Log ("start");
		// Both arrays share indexes with trackables, so reordering trackables reorders them too.
		trackableBehaviours = new TrackableBehaviour[trackables.Length];
		trackableEventHandlers = new CustomTrackableEventHandler[trackables.Length];
		
		int i = 0;
		foreach(Trackable t in trackables){
			TrackableBehaviour tb = t.ImageTarget.GetComponent<TrackableBehaviour> ();
			trackableBehaviours[i] = tb;

			CustomTrackableEventHandler teh = new CustomTrackableEventHandler ();
			teh.Parent = this;
			teh.TrackableBehaviour = tb;
			teh.TrackableElement = t;
			trackableEventHandlers [i] = teh;
			tb.RegisterTrackableEventHandler (teh);
			i++;
		}
		
		// StartScene runs only after every handler is registered, and SceneLoaded then reports the
		// scene.
		StartScene ();
		SceneLoaded ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	private void OnTrackableFound(Trackable t){
		tracking = false;
		OnTrackingFound (t);
	}
	private void OnTrackableLost(Trackable t){
		tracking = false;
		// The subclass hears of a loss only when no target is still TRACKED or DETECTED; with two
		// targets where one is still tracked, losing the other calls nothing.
		foreach(TrackableBehaviour tb in trackableBehaviours){
			if(tb.CurrentStatus == TrackableBehaviour.Status.TRACKED ||
			   tb.CurrentStatus == TrackableBehaviour.Status.DETECTED){
				tracking = true;
			}
		}
		
		if(!tracking) 
		{
			OnTrackingLost (t);
		}
	}

	
	public void BackToNative(){
		
		Debug.Log ("Back is called");
		
		if (jc == null) {
			jc = new AndroidJavaClass ("com.quarito.BeldaNo.UnityActivity");
		}
		Debug.Log ("calling back to native");

		jc.CallStatic("Back");
		// After the Java side is notified, control returns to LoaderScene.
		Application.LoadLevel ("LoaderScene");
	}
	
	public void SceneLoaded(){
		Debug.Log ("Unity: Scene is loaded: "+Application.loadedLevelName);
		// Overwrites the fixed LoadedScene and Command keys with this scene's name and the
		// SceneLoaded command.
		PlayerPrefs.SetString ("LoadedScene", Application.loadedLevelName);
		PlayerPrefs.SetString ("Command", "SceneLoaded");
	}


	public static void SendMessageOut(string command, string message){
		Debug.Log ("Sending: "+command+" with message: "+message);
		// A new Java class handle is made on each call; the command is the name of the static Java
		// method, invoked with the message as its only argument.
		AndroidJavaClass jc = new AndroidJavaClass ("com.quarito.BrirenixXmas.UnityActivity");
		jc.CallStatic (command, message);
	}
	public static void SendMessageOut(string message){
		// Uses the fixed method name Command.
		SendMessageOut ("Command", message);
	}

	public static Dictionary<string,GameObject> GetObjects(string[] names){
		Dictionary<string,GameObject> objs = new Dictionary<string,GameObject>();
		foreach(string s in names){
			// Dictionary.Add throws on a duplicate name, and a name with no active match maps to
			// null.
			objs.Add (s, GameObject.Find (s));
		}
		return objs;
	}
}
