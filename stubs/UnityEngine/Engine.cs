// Stand-in for the Unity engine: the player loop. Not a Unity API: the host (play/) registers the scenes
// and prefabs here, names the prefs file and the platform, feeds the input and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every Step advances the unscaled clock by exactly this much, which is 30 frames per
		/// second, whatever real time passes; in Unity, deltaTime follows how long each frame
		/// actually took.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int frame;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Animator> animating = new List<Animator>();

		internal static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string sceneName = "";
		internal static string pendingScene;

		internal static bool buildingAsset;
		static List<Component> built;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		// Forgets every object, scene and prefab, and starts the clock again.
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			animating.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			prefabBuilders.Clear();
			resources.Clear();
			sceneName = "";
			pendingScene = null;
			built = null;
			buildingAsset = false;
			frame = 0;
			quit = false;
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Physics2D.Reset();
			PlayerPrefs.Open(null);
		}

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders[name] = build;
		}

		public static void AddPrefab(string path, Func<GameObject> build)
		{
			prefabBuilders[path] = build;
		}

		public static void OpenPrefs(string path)
		{
			PlayerPrefs.Open(path);
		}

		// What the game does when it quits: the prefs are written.
		public static void Shutdown()
		{
			PlayerPrefs.Save();
		}

		public static void LoadScene(string name)
		{
			RequestScene(name);
			LoadPendingScene();
		}

		public static void PressKey(KeyCode key)
		{
			// The key is in pressed and held only for the next Step; at that Step's end it leaves
			// held and goes to released, where it stays through the Step after. A key can't stay
			// down across frames here, as a held key on a device does under Unity.
			Input.pressed.Add(key);
			Input.held.Add(key);
		}

		// A finger goes down on the screen at that point, or is lifted there.
		public static void Touch(Vector2 position, bool lift)
		{
			// Only one finger exists here: each call replaces the last touch, and only its
			// position and phase are set. Step then turns Began into Stationary and drops Ended,
			// so Moved never occurs; Unity reports every finger on the screen, with Moved while it
			// slides.
			Touch touch = new Touch();
			touch.position = position;
			touch.phase = lift ? TouchPhase.Ended : TouchPhase.Began;
			Input.touching.Clear();
			Input.touching.Add(touch);
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		public static void Step()
		{
			frame++;
			Time.m_UnscaledDeltaTime = FrameTime;
			Time.m_UnscaledTime += FrameTime;
			Time.m_DeltaTime = FrameTime * Time.timeScale;
			Time.m_Time += Time.m_DeltaTime;

			RunStarts();
			// Unlike Unity, no maximumDeltaTime caps this catch-up: the loop runs as many fixed
			// steps as fit into the scaled time, so a large timeScale gives several FixedUpdate
			// and physics steps in one Step.
			while (Time.m_FixedTime + Time.fixedDeltaTime <= Time.m_Time) {
				Time.m_FixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				RunCoroutines(1);
				Time.inFixedStep = false;
			}
			Broadcast("Update");
			foreach (Animator animator in animating.ToArray())
				if (animator.destroyed || animator.isActiveAndEnabled && !animator.Advance(Time.deltaTime))
					animating.Remove(animator);
			RunInvokes();
			RunCoroutines(0);
			Broadcast("LateUpdate");
			RunCoroutines(2);
			RunDestroys();

			Input.released.Clear();
			foreach (KeyCode key in Input.pressed) {
				Input.held.Remove(key);
				Input.released.Add(key);
			}
			Input.pressed.Clear();
			if (Input.touching.Count > 0) {
				Touch touch = Input.touching[0];
				Input.touching.Clear();
				if (touch.phase != TouchPhase.Ended) {
					touch.phase = TouchPhase.Stationary;
					Input.touching.Add(touch);
				}
			}
			LoadPendingScene();
		}

		internal static void Register(GameObject go)
		{
			if (!go.asset)
				objects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (built != null)
				built.Add(c);
			if (c.gameObject.asset)
				return;
			if (c is MonoBehaviour)
				behaviours.Add((MonoBehaviour)c);
			if (built == null)
				Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.asset || built != null)
				return;
			// one that another's OnEnable has just enabled has had its own OnEnable already
			Component[] components = go.components.ToArray();
			bool[] enabled = Array.ConvertAll(components, delegate(Component c) { return c is Behaviour && ((Behaviour)c).enabled; });
			for (int i = 0; i < components.Length; i++) {
				MonoBehaviour b = components[i] as MonoBehaviour;
				if (b == null || b.destroyed)
					continue;
				if (active && !b.awoken)
					Wake(b);
				else if (active && b.enabled && enabled[i])
					Call(b, "OnEnable", null);
				else if (!active && b.awoken && b.enabled) {
					Call(b, "OnDisable", null);
					StopCoroutines(b, null, null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour c, bool enabled)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken || b.gameObject.asset)
				return;
			Call(b, enabled ? "OnEnable" : "OnDisable", null);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started || !b.awoken || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				b.started = true;
				object result = Invoke(b, "Start", null);
				if (result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result, null);
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message, null);
		}

		// Messages are found by name whatever their access, as Unity finds them.
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> known;
			if (!methods.TryGetValue(type, out known)) {
				known = new Dictionary<string, MethodInfo>();
				methods[type] = known;
			}
			MethodInfo found;
			if (known.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
			known[name] = found;
			return found;
		}

		internal static bool Call(Component c, string name, object value)
		{
			if (FindMethod(c.GetType(), name) == null)
				return false;
			object result = Invoke(c, name, value);
			if (result is IEnumerator && c is MonoBehaviour)
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
			return true;
		}

		internal static object Invoke(Component c, string name, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
				return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		// A script's exception is logged and the loop goes on, as in Unity.
		internal static void Report(Exception e)
		{
			// Unity sends a script's exception, with its full stack trace, to its log; here only
			// the type, the message and the first stack-trace line go straight to the console,
			// without passing through Debug.
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && (routine == null ? methodName == null || c.methodName == methodName : ReferenceEquals(c.routine, routine)))
					c.Stop();
		}

		static void RunCoroutines(int phase)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.Stop();
				else if (c.Ready(phase))
					c.Resume();
			}
			coroutines.RemoveAll(delegate(Coroutine c) { return c.done; });
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			Invocation i = new Invocation();
			i.owner = owner;
			i.method = method;
			i.at = Time.time + time;
			i.repeat = repeat;
			invokes.Add(i);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(delegate(Invocation i) { return ReferenceEquals(i.owner, owner) && (method == null || i.method == method); });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || i.at > Time.time)
					continue;
				if (i.repeat > 0f)
					i.at += i.repeat;
				else
					invokes.Remove(i);
				if (!i.owner.destroyed)
					Invoke(i.owner, i.method, null);
			}
			invokes.RemoveAll(delegate(Invocation i) { return i.owner.destroyed; });
		}

		internal static void QueueDestroy(Object obj, float at)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due = destroys.FindAll(delegate(KeyValuePair<Object, float> d) { return d.Value <= Time.time; });
			destroys.RemoveAll(delegate(KeyValuePair<Object, float> d) { return d.Value <= Time.time; });
			foreach (KeyValuePair<Object, float> d in due)
				DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy)
					ActivationChanged(go, false);
				DestroyTree(go);
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.children.Remove(go.transform);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform does nothing here, silently; Unity also refuses, but it logs
			// an error telling you to destroy the GameObject instead.
			if (c is Transform)
				return;
			if (c != null) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && !c.gameObject.asset) {
					if (b.enabled && c.gameObject.activeInHierarchy)
						Call(b, "OnDisable", null);
					Call(b, "OnDestroy", null);
					StopCoroutines(b, null, null);
					behaviours.Remove(b);
				}
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && !go.asset) {
					Call(b, "OnDestroy", null);
					StopCoroutines(b, null, null);
				}
				if (b != null)
					behaviours.Remove(b);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void RequestScene(string name)
		{
			if (!sceneBuilders.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = name;
		}

		static void LoadPendingScene()
		{
			if (pendingScene == null)
				return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.m_Parent == null && !go.kept)
					DestroyNow(go);
			destroys.RemoveAll(delegate(KeyValuePair<Object, float> d) { return d.Key.destroyed; });
			sceneName = name;
			Console.WriteLine("Scene loaded: " + name + " (frame " + frame + ")");
			Build(delegate { sceneBuilders[name](); return null; }, false);
		}

		internal static int RootIndex(Transform t)
		{
			int index = 0;
			foreach (GameObject go in objects) {
				if (go.transform == t)
					return index;
				if (go.transform.m_Parent == null)
					index++;
			}
			return -1;
		}

		// Builds a scene or a prefab: the serialized fields left empty are filled and then the new
		// scripts wake, as when Unity loads a scene file.
		static GameObject Build(Func<GameObject> builder, bool asset)
		{
			List<Component> outer = built;
			bool outerAsset = buildingAsset;
			built = new List<Component>();
			buildingAsset = asset;
			GameObject root = builder();
			Fill(asset ? root : null);
			List<Component> mine = built;
			built = outer;
			buildingAsset = outerAsset;
			if (asset)
				return root;
			if (outer != null)
				outer.AddRange(mine);
			else
				foreach (Component c in mine)
					Wake(c);
			return root;
		}

		internal static Object LoadResource(string path, Type type)
		{
			Object asset;
			if (!resources.TryGetValue(path, out asset)) {
				Func<GameObject> build;
				if (prefabBuilders.TryGetValue(path, out build))
					asset = Build(build, true);
				resources[path] = asset;
			}
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type))
				return go.GetComponent(type);
			if (asset != null && type.IsInstanceOfType(asset))
				return asset;
			// Unity's Resources.Load gives null when nothing is at the path or it isn't of the
			// type asked for. Here a blank placeholder comes back instead, cached per path and
			// type. A component type or an abstract type still gets null, because Placeholder
			// makes nothing for those.
			return Placeholder(path, type);
		}

		// The prefabs registered at path and under it, else the blank placeholder.
		internal static Object[] LoadAllResources(string path, Type type)
		{
			List<Object> found = new List<Object>();
			foreach (string key in prefabBuilders.Keys)
				if (key == path || key.StartsWith(path + "/")) {
					Object o = LoadResource(key, type);
					if (o != null && type.IsInstanceOfType(o))
						found.Add(o);
				}
			if (found.Count == 0 && LoadResource(path, type) != null)
				found.Add(LoadResource(path, type));
			return found.ToArray();
		}

		// Missing art: a blank object named after its path's last part, as an asset is after its file.
		static Object Placeholder(string path, Type type)
		{
			string key = path + "\n" + type.FullName;
			Object blank;
			if (resources.TryGetValue(key, out blank))
				return blank;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject)) {
				bool outerAsset = buildingAsset;
				buildingAsset = true;
				blank = new GameObject(name);
				buildingAsset = outerAsset;
			} else if (!typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
				blank = (Object)Activator.CreateInstance(type, true);
				blank.name = name;
			}
			resources[key] = blank;
			return blank;
		}

		// Serialized fields, as Unity saves them: public or [SerializeField], of a type it can save.
		static Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> fields;
			if (serialized.TryGetValue(type, out fields))
				return fields;
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Saveable(f.FieldType))
						fields.Add(f);
			serialized[type] = fields;
			return fields;
		}

		static bool Saveable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !IsList(t.GetElementType()) && !t.GetElementType().IsArray && Saveable(t.GetElementType());
			if (IsList(t))
				return !IsList(t.GetGenericArguments()[0]) && !t.GetGenericArguments()[0].IsArray && Saveable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			return IsSaveableClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Namespace != "System");
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSaveableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		// Instantiate: a copy of the hierarchy with its components' saved fields; references inside
		// the copy point at the copies.
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			if (source == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<Component> created = new List<Component>();
			GameObject root = CloneTree(source, null, map, created);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = place ? position : source.transform.position;
			root.transform.localRotation = place ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			foreach (Component c in created) {
				if (built != null)
					built.Add(c);
				if (!root.asset && c is MonoBehaviour)
					behaviours.Add((MonoBehaviour)c);
			}
			if (built == null && !root.asset)
				foreach (Component c in created)
					Wake(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> created)
		{
			GameObject go = new GameObject(source.name);
			if (source.transform.GetType() != typeof(Transform))
				go.Attach((Transform)Activator.CreateInstance(source.transform.GetType(), true));
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_Active = source.m_Active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) {
				go.transform.m_Parent = parent;
				parent.children.Add(go.transform);
			}
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				created.Add(copy);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map, created);
			return go;
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(type))
				f.SetValue(target, CopyValue(f.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if (o != null) {
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type t = value.GetType();
			if (t.IsArray) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			if (IsList(t)) {
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (IsSaveableClass(t) || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) {
				object copy = NewSaveable(t);
				CopyFields(value, copy, t, map);
				return copy;
			}
			return value;
		}

		// What a scene file would hold where the builder left a script's field empty: arrays, lists and
		// strings empty, a script with the scene's only instance of it, else a new object holding it; other
		// Unity objects blank.
		static void Fill(GameObject prefabRoot)
		{
			for (int i = 0; i < built.Count; i++)
				FillFields(built[i], built[i].GetType(), built[i], prefabRoot, 0);
		}

		static void FillFields(object target, Type type, Component owner, GameObject prefabRoot, int depth)
		{
			foreach (FieldInfo f in SerializedFields(type)) {
				if (f.DeclaringType.Assembly == typeof(Engine).Assembly)
					continue;
				object value = f.GetValue(target);
				if (value == null) {
					value = Blank(f.FieldType, f.Name, owner, prefabRoot, depth);
					if (value != null)
						f.SetValue(target, value);
				} else if (depth < 7 && (IsSaveableClass(value.GetType()) || IsGameStruct(value.GetType()))) {
					FillFields(value, value.GetType(), owner, prefabRoot, depth + 1);
					if (value.GetType().IsValueType)
						f.SetValue(target, value);
				} else if (depth < 7 && value is IList) {
					IList items = (IList)value;
					for (int i = 0; i < items.Count; i++) {
						object item = items[i];
						if (item != null && (IsSaveableClass(item.GetType()) || IsGameStruct(item.GetType()))) {
							FillFields(item, item.GetType(), owner, prefabRoot, depth + 1);
							items[i] = item;
						}
					}
				}
			}
		}

		// As the serializer makes a class it saves: without a constructor when it has none without parameters.
		static object NewSaveable(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool IsGameStruct(Type t)
		{
			return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(Engine).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
		}

		// For the builders: a reference that the scene leaves empty (None); the filling of empty fields
		// passes it over, and it is null to the game.
		public static T None<T>() where T : Object
		{
			bool outerAsset = buildingAsset;
			buildingAsset = true;
			Object none = typeof(T) == typeof(GameObject) ? (Object)new GameObject("None") : (Object)Activator.CreateInstance(typeof(T), true);
			buildingAsset = outerAsset;
			none.destroyed = true;
			return (T)none;
		}

		static object Blank(Type t, string name, Component owner, GameObject prefabRoot, int depth)
		{
			if (t == typeof(string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t))
				return Activator.CreateInstance(t);
			if (IsSaveableClass(t)) {
				if (depth >= 7)
					return null;
				object value = NewSaveable(t);
				FillFields(value, t, owner, prefabRoot, depth + 1);
				return value;
			}
			if (t.IsAbstract || t == typeof(Component) || t == typeof(Object))
				return null;
			bool script = typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly;
			if (script) {
				Component only = OnlyInstance(t, prefabRoot);
				if (only != null)
					return only;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				GameObject go = new GameObject(name);
				if (prefabRoot != null || !script)
					go.transform.SetParent(prefabRoot != null && script ? prefabRoot.transform : owner.transform, false);
				if (t == typeof(GameObject))
					return go;
				return t == typeof(Transform) ? go.transform : go.AddComponent(t);
			}
			Object blank = (Object)Activator.CreateInstance(t, true);
			blank.name = name;
			return blank;
		}

		static Component OnlyInstance(Type t, GameObject prefabRoot)
		{
			List<Component> found = new List<Component>();
			if (prefabRoot != null)
				prefabRoot.Collect(t, found, true, true, true);
			else
				foreach (GameObject go in objects)
					go.Collect(t, found, true, true, false);
			return found.Count == 1 ? found[0] : null;
		}
	}
}
