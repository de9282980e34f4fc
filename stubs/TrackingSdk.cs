// Stand-in for the AR tracking SDK's image targets, which no registry serves: a target's status and
// its event handlers. Nothing is tracked; the host (the camera) reports each status with SetStatus.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { NOT_FOUND, DETECTED, TRACKED }

	public string TrackableName;
	public Status CurrentStatus { get; private set; }
	List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}

	// The status is set before the handlers hear of it, so a handler reads every target's new status.
	public void SetStatus(Status status)
	{
		Status previous = CurrentStatus;
		CurrentStatus = status;
		foreach (ITrackableEventHandler handler in handlers.ToArray())
			handler.OnTrackableStateChanged(previous, status);
	}
}
