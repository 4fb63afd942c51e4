/*
 * Shows or hides a tracked target's content as tracking changes. Start registers with the
 * TrackableBehaviour on the same object, which then calls OnTrackableStateChanged. A detected or
 * tracked status enables every renderer, collider and WireframeBehaviour under the object. Any
 * other status disables them all, and each change is logged by trackable name.
 */
using UnityEngine;

// This component is added to the same target preview game object 
// after a new image target was created. 
// It controls which renderers are active and which should be hidden 
// when the target appears in the editor.
public class WireframeTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    /// <summary>
    /// Set in Start; it stays null if the object has no TrackableBehaviour, and then no events
    /// arrive.
    /// </summary>
    private TrackableBehaviour mTrackableBehaviour;
 
    #endregion // PRIVATE_MEMBER_VARIABLES
 
    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Unity objects convert to bool, so a missing component skips registration.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS
 
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Only DETECTED and TRACKED count as found; every other status hides the content.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
    
    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS
    
    private void OnTrackingFound()
    {
        // Passing true includes inactive children, so components under disabled objects are
        // switched as well.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }
        
        WireframeBehaviour[] wireframes = GetComponentsInChildren<WireframeBehaviour>(true);
        foreach (WireframeBehaviour component in wireframes)
        {
            component.enabled = true;
        }
        
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    
    /// <summary>
    /// Mirrors OnTrackingFound with false, leaving the child GameObjects themselves active.
    /// </summary>
    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }
        
        WireframeBehaviour[] wireframes = GetComponentsInChildren<WireframeBehaviour>(true);
        foreach (WireframeBehaviour component in wireframes)
        {
            component.enabled = false;
        }		
		
        // Reads mTrackableBehaviour, which is set whenever this method is reached through the
        // registered callback.
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
 
    #endregion // PRIVATE_METHODS
}
