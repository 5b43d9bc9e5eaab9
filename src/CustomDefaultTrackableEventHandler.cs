/*
 * Turns Vuforia tracking status changes on this GameObject into two plain C# events, tracking
 * found and tracking lost. Other scripts can then react to them without implementing the Vuforia
 * handler interface.
 */
using UnityEngine;
using Vuforia;

public class CustomDefaultTrackableEventHandler : MonoBehaviour,
ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

    public void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this GameObject, the handler is never registered and
        // neither event fires.
        if(mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
                                TrackableBehaviour.Status previousStatus,
                                TrackableBehaviour.Status newStatus)
    {
        // Any status other than these three counts as lost, so the lost event fires for every such
        // status, not only for an explicit loss.
        if(newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }     

    public delegate void trackingFound();
    public event trackingFound onTrackingFound;
    public delegate void trackingLost();
    public event trackingLost onTrackingLost;
    private void OnTrackingFound()
    {
        // With no subscribers the event is null, so the check skips the call.
        if (onTrackingFound != null)
            onTrackingFound();
    }

    private void OnTrackingLost()
    {
        if (onTrackingLost != null)
            onTrackingLost();
    }
}
