// Stand-in for Unity's UnityEngine Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform: only what the scripts use, plus AddComponent and Transform.parent for play/ to build
// scenes. Positions are world positions; the hierarchy serves Find, activity and copying only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Holds the scene tree that Engine walks each frame: a new GameObject joins Engine.objects,
	/// Transform.parent links give activity, Find and copying their hierarchy, and Instantiate
	/// copies a prefab, then wakes it.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// Copies only component types, with their fields at defaults, and takes only a GameObject;
		/// Unity clones any Object with its field values.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			Engine.Wake(copy);
			return copy;
		}

		/// <summary>
		/// Takes only a GameObject; Unity also destroys components.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value)
				Engine.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// Calls no Awake, unlike Unity on an active object.
		/// </summary>
		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>Calls the named method, private or public, on each script of this object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				Engine.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
		}

		/// <summary>"A/B" is an active B whose parent is A, at any depth; inactive objects are never found.</summary>
		public static GameObject Find(string name) {
			string[] names = name.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.Matches(names));
		}

		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

		bool Matches(string[] names) {
			Transform t = transform;
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != names[i])
					return false;
			return true;
		}

		internal bool Under(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.Under(root));

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			foreach (Component component in components.Where(c => !(c is Transform)))
				copy.AddComponent(component.GetType());
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) => children[index];

		/// <summary>Moves along the facing; the scripts move on z only.</summary>
		public void Translate(float x, float y, float z) => position = position + forward * z;

		/// <summary>Turns about the vertical axis; the scripts turn on y only.</summary>
		public void Rotate(float x, float y, float z) {
			double a = y * Math.PI / 180;
			forward = new Vector3((float)(forward.x * Math.Cos(a) + forward.z * Math.Sin(a)), forward.y, (float)(forward.z * Math.Cos(a) - forward.x * Math.Sin(a)));
		}

		public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
	}
}
