// Stand-in for UnityEngine.GameObject (Unity is not here): components, tag, layer, the active state
// (SetActive runs OnEnable/OnDisable, and Awake on the first activation), tags and SendMessage by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal string scene;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			objectName = name;
			transform = (Transform)addComponent(typeof(Transform));
			EngineHost.register(this);
		}

		public Transform transform { get; internal set; }

		public bool activeSelf { get { return activeSelfValue; } }

		/// <summary>
		/// Internal in this stub, unlike Unity, where activeInHierarchy is a public property.
		/// </summary>
		internal bool activeInHierarchy
		{
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T)); }

		internal Component addComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is Transform t && transform != null)
			{
				// A RectTransform takes the place of the plain Transform, keeping its place in the tree.
				t.become(transform);
				components[components.IndexOf(transform)] = t;
				transform = t;
				return t;
			}
			components.Add(c);
			if (c is MonoBehaviour m && EngineHost.loading == 0 && activeInHierarchy) EngineHost.wake(m);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed) return found;
			}
			return default(T);
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) EngineHost.activationChanged(this, !was);
		}

		public void SendMessage(string methodName) { EngineHost.sendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { EngineHost.sendMessage(this, methodName, value, true); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return EngineHost.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
