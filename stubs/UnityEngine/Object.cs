// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the attributes
// the scripts carry. Only what src/ calls; the scene is a plain list of game objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type type) { m_Type0 = type; } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		private string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Takes effect at once in this stub and sends no OnDisable or OnDestroy. Unity delays the
		/// destruction to the end of the current frame and sends those messages.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.destroy();
			else if (obj is Component c) c.gameObject.removeComponent(c);
			else obj.destroyed = true;
		}
		public static void DestroyImmediate(Object obj) { Destroy(obj); }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.clone();
			if (original is Component c) return c.gameObject.clone().GetComponent(c.GetType());
			return (Object)original.MemberwiseClone();
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type))
				return Scene.objects.Where(g => g.activeInHierarchy).ToArray();
			Component[] hallados = Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c)).ToArray();
			// As Unity, the array is of the type asked for, so (T[]) FindObjectsOfType(typeof(T)) works.
			Object[] r = (Object[])Array.CreateInstance(type, hallados.Length);
			Array.Copy(hallados, r, hallados.Length);
			return r;
		}
	}

	// The scene: every game object not destroyed, in creation order.
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static IReadOnlyList<GameObject> gameObjects { get { return objects; } }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			Scene.objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// Deactivating here only clears the flag. Unity also sends OnDisable to the enabled
		/// behaviours of the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			_active = value;
			if (value) Engine.awakeHierarchy(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(true)) t.gameObject._active = value;
			if (value) Engine.awakeHierarchy(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		private void attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			attach(c);
			if (activeInHierarchy) Engine.awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.findType(className)); }

		internal void removeComponent(Component c)
		{
			components.Remove(c);
			c.destroyed = true;
		}

		internal void destroy()
		{
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(true))
			{
				GameObject g = t.gameObject;
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				Scene.objects.Remove(g);
			}
			transform.setParentRaw(null);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c)).ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> res = new List<Component>();
			collect(type, includeInactive, res);
			return res.ToArray();
		}
		private void collect(Type type, bool includeInactive, List<Component> res)
		{
			if (!includeInactive && !activeInHierarchy) return;
			res.AddRange(components.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform child in transform.children) child.gameObject.collect(type, includeInactive, res);
		}
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null && t.gameObject.activeInHierarchy) return (T)(object)c;
			}
			return default(T);
		}
		/// <summary>
		/// Components on inactive objects are included here. Unity's GetComponentsInParent without
		/// includeInactive leaves them out.
		/// </summary>
		public T[] GetComponentsInParent<T>()
		{
			List<T> res = new List<T>();
			for (Transform t = transform; t != null; t = t.parent) res.AddRange(t.gameObject.GetComponents<T>());
			return res.ToArray();
		}

		// Unity 4 shortcuts.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		/// <summary>
		/// A tag that is not defined gives null in this stub, since tags are plain strings here.
		/// Unity throws instead.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Scene.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		/// <summary>
		/// The name must match exactly here. Unity's Find also takes a path with slashes and walks
		/// the hierarchy along it.
		/// </summary>
		public static GameObject Find(string name) { return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// Every primitive type gets the same cube mesh and a BoxCollider here. Unity gives each
		/// type its own mesh and a matching collider, such as a SphereCollider for a sphere.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>().sharedMesh = Mesh.cube();
			g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
			g.AddComponent<BoxCollider>();
			return g;
		}

		// Copies this hierarchy: each component's fields are copied, and references into the copied
		// hierarchy point at the copies.
		internal GameObject clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = cloneTree(null, map);
			foreach (KeyValuePair<Object, Object> p in map.ToList())
				if (p.Key is Component src && !(src is Transform)) Engine.copyFields(src, (Component)p.Value, map);
			if (copy.activeInHierarchy) Engine.awakeHierarchy(copy);
			copy.name = name + "(Clone)";
			return copy;
		}
		private GameObject cloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(name);
			g.tag = tag; g.layer = layer; g._active = _active; g.hideFlags = hideFlags;
			map[this] = g;
			map[transform] = g.transform;
			g.transform.setParentRaw(parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				g.attach(n);
				map[c] = n;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.cloneTree(g.transform, map);
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Light light { get { return go.light; } }
		public HingeJoint hingeJoint { get { return go.hingeJoint; } }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		/// <summary>
		/// Setting enabled only stores the flag here. Unity sends OnEnable or OnDisable when the
		/// value changes on an active object.
		/// </summary>
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.startCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.stopCoroutines(this); }
	}
}
