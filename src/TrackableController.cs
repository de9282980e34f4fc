/*
 * Base for per-target controllers with an Enabled switch. Setting Enabled stores the flag and then
 * passes it to OnStateChanged, and the base Update and OnGUI return early while disabled.
 */
using UnityEngine;


public abstract class TrackableController : MonoBehaviour
{
	private bool mEnabled;
	public bool canFindMarker = true;

	protected TrackableController()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		if (!mEnabled)
			return;
	}

	protected virtual void OnGUI()
	{
		if (!mEnabled)
			return;
	}

	protected virtual void OnStateChanged(bool state)
	{
	}

	public virtual void BeforeStop()
	{
	}

	public virtual void StopAudio()
	{
	}

	public bool Enabled
	{
		set
		{
			this.mEnabled = value;
		    OnStateChanged(this.mEnabled);
		}
		get
		{
			return this.mEnabled;
		}
	}
}
