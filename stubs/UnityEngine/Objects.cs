// Stands in for the Unity engine: scene objects, their components and the UI, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		// Takes a GameObject out of the scene, sending OnDestroy to its scripts, or a component off its object; a texture is left to the garbage collector.
		public static void Destroy(Object obj) {
			// The object is removed at once here, whereas Unity delays destruction until after the
			// current Update loop. A removed component gets no OnDestroy.
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
				return;
			}
			if (!(obj is GameObject gameObject))
				return;
			Engine.objects.Remove(gameObject);
			foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
				script.Send("OnDestroy");
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		/// <summary>
		/// There are no parent objects here, so this is only the object's own flag.
		/// </summary>
		public bool activeInHierarchy => active;
		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name) => Engine.objects.Find(found => found.active && found.name == name);

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Send(string message) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class SerializeField : Attribute { }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class Rigidbody2D : Component {
		public float mass, drag, angularDrag, gravityScale;
	}

	public class HingeJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
	}

	// Draws nothing: a renderer is not rebuilt.
	public class LineRenderer : Component {
		public void SetPosition(int index, Vector3 position) { }
	}

	public class AudioSource : Behaviour {
		public void Play() { Debug.Log("sound " + gameObject.name); }
	}

	public class Camera : Behaviour {
		public static Camera main = new Camera();
		/// <summary>
		/// Returns the position unchanged, whereas Unity converts screen pixels into world
		/// coordinates.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;
	}

	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour { }
}
