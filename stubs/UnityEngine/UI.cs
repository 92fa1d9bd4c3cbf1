// Stand-in for Unity's UI (UnityEngine.UI Text, Slider, Button), its events (UnityEngine.Events) and
// its EventSystem (UnityEngine.EventSystems), which tells a click handler what was clicked.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float minValue = 0, maxValue = 1;
		float current;

		public float value {
			get => current;
			set => current = Math.Clamp(value, minValue, maxValue);
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static readonly EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}
