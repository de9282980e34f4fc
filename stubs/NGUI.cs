// Stand-in for NGUI, which no registry serves: a button's click listener and a sprite's name.
// The host reports a tap on a button with Click.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	public void Click()
	{
		if (gameObject.active && onClick != null)
			onClick(gameObject);
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
