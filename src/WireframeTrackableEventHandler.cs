/*
 * Shows and hides everything under a Vuforia trackable as it is found or lost. Start registers
 * this component with the TrackableBehaviour on the same object, Vuforia then calls
 * OnTrackableStateChanged, and that switches the renderers, colliders and WireframeBehaviour
 * components of all children on or off together.
 */
using UnityEngine;
using Vuforia;

public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

    void Start()
    {
        // Without a TrackableBehaviour on this object nothing is registered, and the children keep
        // whatever enabled state they already had.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Only DETECTED and TRACKED count as found; every other status hides the children.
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

    private void OnTrackingFound()
    {
        // The true argument includes inactive children, so components under deactivated objects
        // are switched too and keep that state when their objects are activated.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);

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

        // Enable wireframe
        foreach (WireframeBehaviour component in wireframeBehaviour)
        {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        GameObject.Find("GuiManager").GetComponent<GuiManager>().TrackingGefunden();
    }


    private void OnTrackingLost()
    {
        // The same three component sets are collected again on each call, so children added since
        // the last change are covered.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);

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

        // Disable Wireframe
        foreach (WireframeBehaviour component in wireframeBehaviour)
        {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        GameObject.Find("GuiManager").GetComponent<GuiManager>().TrackingVerloren();
    }
}
