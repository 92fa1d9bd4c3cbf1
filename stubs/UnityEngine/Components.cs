// Stand-in for Unity's built-in components that the scripts use: Collider, AudioSource, AudioClip,
// ParticleSystem, Camera and Animator. Sounds and effects print a line. The Animator's controller
// asset is a table that play/ fills with AddState.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() => Engine.Print("Sound: " + (clip ?? (Object)gameObject).name);
		public void PlayOneShot(AudioClip clip) => Engine.Print("Sound: " + clip?.name);
	}

	public class ParticleSystem : Component {
		public void Play() => Engine.Print("Effect: " + gameObject.name);

		public void Stop() { }
	}

	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour {
		class State { public string name, parameter, message; public float length, interval; }

		readonly List<State> states = new List<State>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		State current;
		float timeIn, nextEvent;

		/// <summary>
		/// A row of the controller's table: the trigger or bool that enters the state, how long a
		/// timed state lasts (0: while its bool holds), and the method an animation event calls every
		/// interval seconds in it.
		/// </summary>
		public void AddState(string name, string parameter, float length = 0, string message = null, float interval = 0) =>
			states.Add(new State { name = name, parameter = parameter, length = length, message = message, interval = interval });

		public void SetTrigger(string name) => triggers.Add(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = current?.name };

		/// <summary>After the frame's Updates: a set trigger enters its state; a timed state runs out into the state whose bool is true.</summary>
		internal void Step(float deltaTime) {
			timeIn += deltaTime;
			State next = states.FirstOrDefault(s => triggers.Remove(s.parameter));
			if (next == null && (current == null || timeIn >= current.length)) {
				next = states.FirstOrDefault(s => bools.TryGetValue(s.parameter, out bool on) && on);
				if (next == current)
					next = null;
			}
			if (next != null) {
				current = next;
				timeIn = 0;
				nextEvent = next.interval;
			}
			if (current?.message != null && timeIn >= nextEvent) {
				nextEvent += current.interval;
				gameObject.SendMessage(current.message);
			}
		}
	}
}
