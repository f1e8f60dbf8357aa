// Stands in for Unity (UnityEngine): objects, components and the messages Unity sends them, with
// only the members that the game's scripts call. It is no engine: nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// As in Unity, a destroyed object reads as null.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return aLive || bLive ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// Destroys at once, where Unity waits for the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Takes only a GameObject: a component passed here, or to DestroyImmediate below,
			// fails the cast and throws InvalidCastException, whereas Unity removes just that
			// component.
			Engine.Destroy((GameObject)obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}

		/// <summary>
		/// A component passed here throws on the cast, whereas Unity keeps the component's
		/// GameObject across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				Engine.Refresh(this);
			}
		}

		/// <summary>
		/// On an active object the new component is woken at once; on an inactive one, when it is
		/// first activated.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Refresh();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, and null from
			// FindGameObjectWithTag, unlike Unity, which throws.
			return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Active objects only: this one first, then its children depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return transform.Subtree(false).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}
	}

	public enum Space
	{
		World,
		Self
	}

	/// <summary>
	/// Positions and rotations are kept in world space; a parent's move does not carry its children.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0f, 0f, 1f); }
		}

		public void SetParent(Transform newParent)
		{
			bool was = gameObject.activeInHierarchy;
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
			if (was != gameObject.activeInHierarchy)
			{
				Engine.Refresh(gameObject);
			}
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		/// <summary>
		/// Points forward at worldPosition with the world's up kept up, so no roll.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler((float)(Math.Atan2(-d.y, flat) * 180.0 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI), 0f);
		}

		internal IEnumerable<Transform> Subtree(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy)
			{
				yield break;
			}
			yield return this;
			foreach (Transform child in children.ToList())
			{
				foreach (Transform t in child.Subtree(includeInactive))
				{
					yield return t;
				}
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this sends no message in this stub; in Unity, switching it on an active object
		/// calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// Receives Unity's messages by name, private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		internal void Refresh()
		{
			if (!gameObject.activeInHierarchy)
			{
				if (live)
				{
					live = false;
					Send("OnDisable");
				}
				return;
			}
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (!live && enabled && !destroyed)
			{
				live = true;
				Send("OnEnable");
			}
		}

		internal object Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				return method?.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
