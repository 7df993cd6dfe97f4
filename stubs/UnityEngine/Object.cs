// Stand-in for UnityEngine.Object: ids, names, Unity's null comparison for destroyed objects,
// Destroy (end of frame), Instantiate (hierarchy clone with remapped references), finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal void NewId() { id = ++nextId; }
		string _name;
		internal bool destroyed;

		/// <summary>
		/// The name can still be read after the object is destroyed in this stub, whereas Unity
		/// throws a MissingReferenceException when a destroyed object's name is read.
		/// </summary>
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { Object o = other as Object; return (other == null || (object)o != null) && this == o; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		// Keeps a root object (with its children) through scene loads; as in Unity, not a child.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go.transform.parent == null) go.dontDestroy = true;
			else Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects (" + go.name + ")");
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		// Finders see components on active objects of the scene only (enabled or not, as Unity).
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			}
			return list.ToArray();
		}
	}

	// Instantiate: copies the GameObject (for a component, its object) with its children and components,
	// with no Awake/OnEnable until the copy is whole; references to objects inside the copy point to
	// their copies, others stay; gives back the copy of what was passed. Any other object is copied
	// field by field. The copy's root is named "<name>(Clone)".
	static class Cloner
	{
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// MemberwiseClone is shallow, so the copy's arrays, lists and other class-type
				// fields are the same instances as the original's, unlike Unity, where Instantiate
				// gives such an object its own copies of its serialized data.
				Object copy = (Object)CloneMethod.Invoke(original, null);
				copy.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject root;
			Engine.suspendLife++;
			try
			{
				root = CloneGo(srcGo, null, map, pairs);
				root.name = srcGo.name + "(Clone)";
				foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
			}
			finally { Engine.suspendLife--; }
			Transform t = root.transform;
			if (pos.HasValue) { t.localPosition = pos.Value; t.localRotation = rot.Value; }
			if (parent != null) t.SetParent(parent, worldStays);
			Engine.Activate(root);
			return map[original];
		}

		static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneGo(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.activeSelfField = src.activeSelf;
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component n = c is Transform && c.GetType() == go.transform.GetType() ? go.transform : go.AddComponent(c.GetType());
				map[c] = n;
				pairs.Add(new[] { c, n });
			}
			if (parent != null) go.transform.SetParent(parent, false);
			Transform st = src.transform, nt = go.transform;
			nt.localPosition = st.localPosition; nt.localRotation = st.localRotation; nt.localScale = st.localScale;
			foreach (Transform child in st.children.ToArray()) CloneGo(child.gameObject, nt, map, pairs);
			return go;
		}

		// "Built-in" = a stand-in for outside code (not the game's own): copies all its fields.
		static bool IsBuiltIn(Type t)
		{
			string ns = t.Namespace ?? "";
			return ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro") || ns.StartsWith("DG") || ns.StartsWith("PathologicalGames");
		}

		static readonly HashSet<Type> EngineBases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		// Built-in stand-ins copy all their fields; game types what Unity serializes.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); !EngineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Inst))
					if (IsBuiltIn(t) || Serialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map));
			if (src is Behaviour) ((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			// Jagged arrays and nested containers such as a list of lists pass this check, so such
			// fields are copied into clones, although Unity does not serialize them and its
			// Instantiate leaves them uncopied.
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsBuiltIn(t)) || PlainSerializable(t);
		}

		static bool PlainSerializable(Type t)
		{
			return t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			// A null serialized field stays null in the clone, while Unity's serializer turns a
			// null array, list or plain serializable class field into an empty or new instance.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CloneValue(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v, b = (IList)Activator.CreateInstance(t);
				foreach (object e in a) b.Add(CloneValue(e, map));
				return b;
			}
			if (t.IsClass && t != typeof(string) && PlainSerializable(t))
			{
				object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, c, map);
				return c;
			}
			return v;
		}
	}
}
