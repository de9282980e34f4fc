/*
 * Shows a splash image and polls PlayerPrefs every frame for a scene change request. When
 * ChangeScene is 1, it clears the flag and loads the scene named in SceneNameToLoad. LoadSceneNow
 * loads a named scene directly.
 */
using System;
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
	private AndroidJavaClass jc;
	private ImageView background;
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Unity Started LoadScene");
		
		background = new ImageView ("splash_screen", HPosition.HCenter, VPosition.VCenter);
		
		//initialize javaclass
		Debug.Log ("Unity Started, calling GetState");
		jc = new AndroidJavaClass ("com.quarito.Ixvalix.UnityActivity");
		Debug.Log ("Unity Started, calling GetState2: " + jc);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PlayerPrefs.GetInt ("ChangeScene", 0) == 1) {
			// The flag is cleared before loading, so each request is handled once.
			PlayerPrefs.SetInt ("ChangeScene", 0);
			Debug.Log ("Loading Scene: " + PlayerPrefs.GetString ("SceneNameToLoad"));
			Application.LoadLevel (PlayerPrefs.GetString ("SceneNameToLoad"));
		}
	}
	
	void OnGUI ()
	{
		background.Image ();
	}
	
	public void LoadSceneNow (String p_sceneName)
	{
		Debug.Log ("Loading Scene (LoadScene): " + p_sceneName);
		Application.LoadLevel (p_sceneName);
	}
	
}
