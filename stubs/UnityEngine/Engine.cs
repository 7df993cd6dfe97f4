// Stand-in for the Unity player loop, driven by the console host. Host-facing API (all public):
//   Engine.Frame()                 run one frame: Start, FixedUpdate, Update, coroutines, DOTween,
//                                  LateUpdate, destroy queue, scene load, then Time.time += Step.
//   Engine.Step                    seconds per frame (fixed simulated clock, default 1/30).
//   Engine.SceneBuilder            called with a scene name when SceneManager loads a scene (after the old
//                                  scene's objects, but DontDestroyOnLoad ones, are destroyed).
//   Engine.LoadScene(name)         loads a scene now (the host's first scene).
//   Engine.QuitRequested           set by Application.Quit.
//   Engine.Prefab(name[, build])   a GameObject that is an asset (a prefab): not in the scene, no life cycle;
//                                  objects made inside build(root) and children parented to it are assets
//                                  too. Instantiate gives live copies. Resources.Register(path, asset) also
//                                  turns a GameObject into an asset.
//   Engine.PressKey(k), MouseDown(go), MouseMove(screenPos), MouseUp()   input for the next frame;
//                                  MouseDown sends OnMouseDown only to an active target with an enabled
//                                  Collider (as Unity), MouseMove sends OnMouseEnter/Exit by raycast.
//   Engine.AllObjects              live scene GameObjects in creation order (active or not).
// Life-cycle methods (Awake, OnEnable, Start, Update, ...) are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static float Step = 1f / 30f;
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;

		static readonly List<GameObject> objects = new List<GameObject>();
		internal static GameObject creatingFor;
		internal static int suspendLife, buildingPrefab;

		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed && !g.isAsset).ToArray(); } }

		internal static void Register(GameObject go) { objects.Add(go); }

		// Every GameObject made while build runs is an asset too (no Awake/OnEnable on prefab parts).
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			buildingPrefab++;
			try { GameObject go = new GameObject(name); if (build != null) build(go); return go; }
			finally { buildingPrefab--; }
		}

		// ---- components and life cycle ----
		internal static Component NewComponent(Type type, GameObject go)
		{
			GameObject prev = creatingFor;
			creatingFor = go;
			try { Component c = (Component)Activator.CreateInstance(type, true); c.gameObjectField = go; return c; }
			finally { creatingFor = prev; }
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = NewComponent(type, go);
			if (c is Transform)
			{
				Transform old = go.transformField, n = (Transform)c;
				n.localPosition = old.localPosition; n.localRotation = old.localRotation; n.localScale = old.localScale;
				n.parentField = old.parentField;
				if (n.parentField != null) n.parentField.children[n.parentField.children.IndexOf(old)] = n;
				foreach (Transform ch in old.children) { ch.parentField = n; n.children.Add(ch); }
				go.components[go.components.IndexOf(old)] = n;
				go.transformField = n;
				old.destroyed = true;
				return n;
			}
			go.components.Add(c);
			if (suspendLife == 0 && go.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (c.destroyed || !c.gameObjectField.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledField && !c.destroyed && c.gameObjectField.activeInHierarchy) Call(c, "OnEnable");
		}

		// Called once an object's subtree became active in the hierarchy.
		internal static void Activate(GameObject go)
		{
			if (suspendLife > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform t in go.transformField.children.ToArray()) if (t.gameObject.activeSelfField) Activate(t.gameObject);
		}

		// Called while an object's subtree is still active, just before it stops being so.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour && ((Behaviour)c).enabledField && c.awoken) Call(c, "OnDisable");
				if (c is MonoBehaviour) Coroutine.StopWhere(r => r.owner == c);
			}
			foreach (Transform t in go.transformField.children.ToArray()) if (t.gameObject.activeSelfField) Deactivate(t.gameObject);
		}

		// ---- reflection ----
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name with argc parameters.
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, argc), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(Inst).FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = m;
		}

		internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = withArg ? Method(c.GetType(), name, 1) ?? Method(c.GetType(), name, 0) : Method(c.GetType(), name, 0);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) arg = Convert.ChangeType(arg, pt);
				args = new[] { arg };
			}
			try
			{
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, arg, arg != null);
			return any;
		}

		// ---- the frame ----
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingScene;
		internal static AsyncOperation pendingOp;

		static bool Live(Behaviour b) { return !b.destroyed && b.enabledField && b.gameObjectField.activeInHierarchy; }
		static void Run(Behaviour b, string name)
		{
			if (!Live(b)) return;
			if (!b.started) { b.started = true; Call(b, "Start"); if (!Live(b)) return; }
			if (name != null) Call(b, name);
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = Step;
			Time.unscaledDeltaTime = Step;
			Behaviour[] all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
			foreach (Behaviour b in all) Run(b, null);
			foreach (Behaviour b in all) Run(b, "FixedUpdate");
			foreach (Behaviour b in all) Run(b, "Update");
			Coroutine.Resume();
			DG.Tweening.DOTween.Tick(Time.deltaTime);
			foreach (Behaviour b in all) Run(b, "LateUpdate");
			Object[] due = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in due) DestroyNow(o);
			if (pendingScene != null) LoadScene(pendingScene);
			Input.EndFrame();
			objects.RemoveAll(g => g.destroyed);
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.unscaledTime += Step;
		}

		// ---- destroying ----
		internal static void ScheduleDestroy(Object obj) { destroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				if (go.transformField.parentField != null) go.transformField.parentField.children.Remove(go.transformField);
				go.transformField.parentField = null;
			}
			else if (comp != null && !(comp is Transform))
			{
				if (comp is Behaviour && ((Behaviour)comp).enabledField && comp.awoken && comp.gameObjectField.activeInHierarchy) Call(comp, "OnDisable");
				Release(comp);
				comp.gameObjectField.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transformField.children.ToArray()) DestroyTree(t.gameObject);
			foreach (Component c in go.components.ToArray()) Release(c);
			go.destroyed = true;
		}

		static void Release(Component c)
		{
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			Coroutine.StopWhere(r => r.owner == (object)c);
		}

		// ---- scenes ----
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.transformField.parentField == null && !go.dontDestroy) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			destroyQueue.RemoveAll(o => o.destroyed);
			SceneManager.active = new Scene(name);
			Time.timeSinceLevelLoad = 0f;
			AsyncOperation op = pendingOp;
			pendingOp = null;
			if (SceneBuilder != null) SceneBuilder(name);
			if (op != null) op.isDone = true;
		}

		// ---- input from the host (takes effect for the next frame) ----
		public static void PressKey(KeyCode key) { Input.down.Add(key); }

		public static void MouseDown(GameObject target)
		{
			Input.mouseDown[0] = Input.mouseHeld[0] = true;
			Camera cam = Camera.main;
			if (cam != null) MouseMove(cam.WorldToScreenPoint(target.transform.position));
			// As in Unity, only an enabled collider takes the press (OnMouseUp goes to it later).
			if (!target.activeInHierarchy || !target.GetComponents<Collider>().Any(c => c.enabled)) return;
			Input.pressed = target;
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}

		public static void MouseMove(Vector3 screenPos)
		{
			Input.mousePosition = screenPos;
			Camera cam = Camera.main;
			RaycastHit hit;
			GameObject over = cam != null && Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit) ? hit.collider.gameObject : null;
			if (over == Input.hovered) return;
			if (Input.hovered != null) Input.hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
			Input.hovered = over;
			if (over != null) over.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
		}

		public static void MouseUp()
		{
			Input.mouseHeld[0] = false;
			GameObject p = Input.pressed;
			Input.pressed = null;
			if (p != null) p.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}
	}
}
