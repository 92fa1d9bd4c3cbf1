// Stand-in for the NodeCanvas behaviour-graph asset (NodeCanvas.Framework): only what the condition
// tasks use and what a graph does with them. A graph checks a condition through CheckCondition,
// which applies invert, and hands an event to a task through SendEvent, which calls the method that
// the task's EventReceiver attribute names.
using System.Reflection;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Framework {
	public abstract class Task {
		protected virtual string info => GetType().Name;

		/// <summary>The text a graph shows on the task's node.</summary>
		public string summary => info;

		public void SendEvent(EventData receivedEvent) {
			foreach (EventReceiverAttribute receiver in GetType().GetCustomAttributes(typeof(EventReceiverAttribute), true))
				foreach (string message in receiver.eventMessages)
					GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, new object[] { receivedEvent });
		}
	}

	public abstract class ConditionTask : Task {
		public bool invert;

		protected abstract bool OnCheck();

		public bool CheckCondition() => OnCheck() != invert;
	}

	public abstract class ConditionTask<T> : ConditionTask where T : Component {
		public T agent;
	}

	public class BBParameter<T> {
		public T value;

		public static implicit operator BBParameter<T>(T value) => new BBParameter<T> { value = value };

		public override string ToString() => value?.ToString();
	}

	public class GraphOwner : MonoBehaviour {
	}

	public class EventData {
		public readonly string name;
		public readonly object value;

		public EventData(string name, object value = null) {
			this.name = name;
			this.value = value;
		}
	}
}
