// Plain stand-in for Unity's UI and event system (part of the host engine, not rebuilt here):
// nothing is drawn, and a button is pressed by the host invoking onClick.
using System;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = new Color (1, 1, 1);
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener (Action call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>
	/// There are no UI raycasts, so no touch is ever over a UI object.
	/// </summary>
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		public bool IsPointerOverGameObject (int pointerId) => false;
	}
}
