// Stand-in for Unity's UI and EventSystems modules: only the members that src/ and example/ call.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action listeners;
			public void AddListener(Action call) => listeners += call;
			public void RemoveAllListeners() => listeners = null;
			public void Invoke() => listeners?.Invoke();
		}
	}

	public class Image : Component { public Sprite sprite; }

	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData { public Vector2 delta; }

	/// <summary>There is no UI hit testing here: no pointer is ever over a UI object.</summary>
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}
