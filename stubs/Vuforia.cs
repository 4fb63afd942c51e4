// Stand-in for the Vuforia (QCAR) AR runtime: it is running, on its first frame it reports each
// trackable NOT_FOUND to the handlers registered by then, it tells them of a trackable's new status
// when the host reports one, and it holds the abstract behaviours that the game's scripts subclass.
using System.Collections.Generic;
using UnityEngine;

public static class QCARRuntimeUtilities
{
    public static bool IsQCAREnabled() { return true; }
}

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED }

    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public string TrackableName;
    public Status CurrentStatus { get; private set; }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

    /// <summary>The tracker starts tracking: a trackable it has not found is NOT_FOUND.</summary>
    void Update()
    {
        if (CurrentStatus == Status.UNKNOWN) OnTrackerUpdate(Status.NOT_FOUND);
    }

    /// <summary>Host: the tracker saw the target in this state.</summary>
    public void OnTrackerUpdate(Status newStatus)
    {
        Status previous = CurrentStatus;
        CurrentStatus = newStatus;
        foreach (ITrackableEventHandler handler in handlers) handler.OnTrackableStateChanged(previous, newStatus);
    }
}

public class WireframeBehaviour : MonoBehaviour { }

public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
public abstract class WordAbstractBehaviour : MonoBehaviour { }
