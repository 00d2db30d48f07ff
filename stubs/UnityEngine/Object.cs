// Stand-in for the Unity engine (it cannot run here): objects, components and their scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override string ToString() { return name; }

		/// <summary>
		/// Clones the object with its components and children into the scene; fields that point
		/// inside the cloned tree point at the clones, as in Unity.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = source.Clone(map);
			foreach (object o in map.Values) {
				if (!(o is Component)) continue;
				foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object v = f.GetValue(o);
					if (v != null && !v.GetType().IsValueType && map.ContainsKey(v)) f.SetValue(o, map[v]);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Enter();
			return (Object)map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Later(obj, t, delegate { Engine.Remove(obj); }); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;

		public GameObject(string name) : this(name, true) { }
		GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (inScene) Enter();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value) {
			if (value == active) return;
			List<GameObject> before = Tree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			foreach (GameObject g in Tree())
				if (g.inScene && before.Contains(g) != g.activeInHierarchy) g.Broadcast(value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (inScene && activeInHierarchy) Engine.Call(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInParent<T>() {
			// Inactive objects are searched here too; Unity's GetComponentInParent skips inactive
			// ones unless asked to include them.
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Calls the named method on every component that has it, private ones included.</summary>
		public void SendMessage(string methodName) {
			bool received = false;
			foreach (Component c in components.ToList()) received |= Engine.Call(c, methodName);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		internal void Broadcast(string message) {
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) if (b.enabled) Engine.Call(b, message);
		}

		internal void Enter() {
			foreach (GameObject g in Tree()) { Engine.objects.Add(g); g.inScene = true; }
			foreach (GameObject g in Tree()) if (g.activeInHierarchy) g.Broadcast("OnEnable");
		}

		internal GameObject Clone(Dictionary<object, object> map) {
			GameObject copy = new GameObject(name, false);
			copy.tag = tag;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component k = c.Copy();
				copy.Attach(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(map).transform.parent = copy.transform;
			return copy;
		}

		void Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal Component Copy() {
			// Every field is copied here, shallowly, including private and unserialized ones;
			// Unity's Instantiate carries over only serialized fields.
			Component k = (Component)MemberwiseClone();
			MonoBehaviour b = k as MonoBehaviour;
			if (b != null) b.started = false;
			return k;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.Later(this, time, delegate { Engine.Call(this, methodName); }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>Setting the parent keeps the local values.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter instead keeps the world position, rotation and scale, and
			// changes the local values to match.
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			// Parent scale is ignored here, whereas Unity also scales localPosition by the
			// parents' scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
	}
}
