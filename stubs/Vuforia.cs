// Stand-in for the Vuforia camera tracker: SetStatus is the camera finding or losing the marker.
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
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		Status status = Status.NOT_FOUND;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		public void SetStatus(Status newStatus)
		{
			var previous = status;
			status = newStatus;
			foreach (var handler in handlers) handler.OnTrackableStateChanged(previous, newStatus);
		}
	}
}
