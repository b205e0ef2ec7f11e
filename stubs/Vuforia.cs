// Stand-in for the Vuforia AR SDK (namespace Vuforia), written from this project's callers: no
// camera and no tracker. The host, the camera that sees the marker, sets a trackable's status.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

        List<ITrackableEventHandler> handler = new List<ITrackableEventHandler>();
        public string TrackableName { get; set; }
        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            handler.Add(trackableEventHandler);
        }

        /// <summary>The host's part: the camera sees the marker, or loses it.</summary>
        public void StatusSetzen(Status neu)
        {
            Status vorher = CurrentStatus;
            CurrentStatus = neu;
            foreach (ITrackableEventHandler h in handler.ToArray()) h.OnTrackableStateChanged(vorher, neu);
        }
    }

    public class WordAbstractBehaviour : TrackableBehaviour { }

    /// <summary>Draws the marker's wireframe; drawing is the renderer's, so only enabled counts here.</summary>
    public class WireframeBehaviour : Behaviour { }
}
