// Stand-in for the engine's object model: objects, game objects, components, transforms and
// behaviours, with the messages that the engine sends them by name (Host.cs runs them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		// As in the engine, the object goes at the end of the frame, not at once.
		public static void Destroy (Object obj)
		{
			// Only a GameObject is destroyed in this stub; a component passed here is ignored,
			// unlike Unity, which removes that component from its object.
			if (obj is GameObject go)
				Host.destroyed.Add (go);
		}

		// Clones a prefab's object tree with its components; references inside the tree point at the clones.
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<Object, Object> ();
			bool building = Host.building;
			Host.building = true;
			// Only a GameObject can be cloned here; passing a component throws an
			// InvalidCastException, unlike Unity, which clones that component's whole object.
			GameObject clone = ((GameObject)original).CloneTree (null, map);
			Host.building = building;
			foreach (Object o in map.Values) {
				if (!(o is Component c) || o is Transform)
					continue;
				for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object v && map.TryGetValue (v, out Object to))
							f.SetValue (c, to);
			}
			clone.name = original.name + "(Clone)";
			if (!Host.building)
				Host.Activate (clone);
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, destroyed;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy)
				Host.Deactivate (this);
			else if (!was && activeInHierarchy && !Host.building)
				Host.Activate (this);
		}

		// Finds an active object by name, or by a path of names such as "Tables/0/ChackBoxes".
		public static GameObject Find (string name)
		{
			string[] path = name.Split (new[] { '/' }, 2);
			foreach (GameObject go in Host.objects) {
				if (go.name != path [0] || !go.activeInHierarchy)
					continue;
				if (path.Length == 1)
					return go;
				Transform t = go.transform.FindChild (path [1]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		// Active objects only, this one first, as the engine does by default.
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			var found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found) where T : Component
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T t)
					found.Add (t);
			foreach (Transform child in transform)
				child.gameObject.Collect (found);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			if (!Host.building && activeInHierarchy && c is MonoBehaviour b)
				Host.Wake (b);
			return c;
		}

		// The engine's SendMessage: calls the method of that name on every behaviour of the object.
		public void SendMessage (string methodName, object value)
		{
			// A name that no behaviour has is ignored in this stub, unlike Unity's default, which
			// logs an error.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b)
					Host.Send (b, methodName, value);
		}

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b)
				Host.behaviours.Add (b);
		}

		internal GameObject CloneTree (Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (name) { tag = tag, active = active };
			map [this] = go;
			map [transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.parent = parent;
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				// The copy is shallow: arrays and lists stay shared with the prefab, and only
				// fields that hold a single object are remapped below, unlike Unity, which copies
				// serialized collections.
				var copy = (Component)c.Copy ();
				if (copy is MonoBehaviour b)
					b.awoken = b.started = b.live = false;
				go.Attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in transform)
				child.gameObject.CloneTree (go.transform, map);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		// A child by name, or a path of names; inactive children count, as in the engine.
		public Transform FindChild (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (this is MonoBehaviour b && b.awoken)
					Host.Refresh (b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// Runs at once up to the first yield, then once a frame as the engine does.
		public void StartCoroutine (IEnumerator routine)
		{
			// On an inactive object the routine is dropped silently here, unlike Unity, which logs
			// an error.
			Host.Resume (new Host.Routine { owner = this, body = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.owner == this && i.method == methodName);
		}
	}
}
