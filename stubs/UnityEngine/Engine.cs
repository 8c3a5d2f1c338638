// Stand-in for the Unity engine: the part of the player that runs scripts. It keeps the scene's
// objects, calls the life cycle (Awake, Start, FixedUpdate, physics, Update, OnGUI), destroys at the
// end of the frame, loads scenes that the host registered, copies objects for Instantiate and
// sends message methods by name. Own code, written from Unity's documented behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static string pendingLevel;

		public static string SceneName { get; private set; } = "";
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; private set; }
		/// <summary>Runs after a scene is built and awake (the network stand-in delivers held messages).</summary>
		public static event Action SceneLoaded;

		/// <summary>Forgets every object, scene and input, for a new run of the host.</summary>
		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); scenes.Clear();
			building = 0; pendingLevel = null; SceneName = ""; FrameCount = 0; QuitRequested = false;
			SceneLoaded = null;
			Input.Reset();
			GUI.Reset();
			Social.Reset();
			Application.platform = RuntimePlatform.WindowsPlayer;
			QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a prefab: its objects stay out of the scene and never wake.</summary>
		public static GameObject BuildPrefab(Func<GameObject> make)
		{
			building++;
			try
			{
				GameObject root = make();
				MarkPrefab(root);
				return root;
			}
			finally { building--; }
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>The scene's objects (no prefabs, none destroyed), in the order they were made.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.ToArray().Where(g => !g.destroyed && !g.isPrefab); }

		public static void LoadLevel(string name) { pendingLevel = name; }
		internal static bool LevelPending { get { return pendingLevel != null; } }

		public static void LoadNow(string name)
		{
			pendingLevel = null;
			// Every root object is removed; none is kept, as Unity keeps DontDestroyOnLoad
			// objects.
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			SceneName = name;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (GameObject go in SceneObjects().ToArray())
				if (go.transform.parent == null && go.activeInHierarchy) AwakeHierarchy(go);
			SceneLoaded?.Invoke();
		}

		// Life cycle

		internal static void AwakeComponent(Component c)
		{
			if (building > 0 || c.gameObject.isPrefab || !(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			Invoke(mb, "Awake", Array.Empty<object>());
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (building > 0 || go.isPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (!c.destroyed) AwakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		static MonoBehaviour[] Live()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		}

		static void Each(string method, params object[] args)
		{
			foreach (MonoBehaviour b in Live())
				if (!b.destroyed && b.awoken && b.started && b.isActiveAndEnabled) Invoke(b, method, args);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.destroyed || !b.awoken || b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Invoke(b, "Start", Array.Empty<object>());
			}
		}

		/// <summary>One frame of 0.02 s: FixedUpdate, physics, Update, OnGUI, destroys, a pending level.</summary>
		public static void Frame()
		{
			// Each frame runs exactly one FixedUpdate and no LateUpdate. Unity runs FixedUpdate
			// zero or more times per frame by its fixed step and calls LateUpdate after Update.
			FrameCount++;
			Network.Pump();
			Social.Pump();
			RunStarts();
			Each("FixedUpdate");
			Physics2D.Simulate(Time.fixedDeltaTime);
			RunStarts();
			Each("Update");
			GUI.BeginPass();
			Each("OnGUI");
			Social.OnGUI();
			GUI.EndPass();
			FlushDestroys();
			if (pendingLevel != null) LoadNow(pendingLevel);
			Input.EndFrame();
		}

		public static void Quit()
		{
			SendMessageToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		/// <summary>Calls a message method (OnConnectedToServer, ...) on every live script that has it.</summary>
		public static void SendMessageToAll(string method, params object[] args)
		{
			foreach (MonoBehaviour b in Live()) if (!b.destroyed) Invoke(b, method, args);
		}

		public static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls the named method if the script has it; an exception is logged, as Unity does.</summary>
		public static object Invoke(object target, string name, object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			int count = m.GetParameters().Length;
			try { return m.Invoke(target, count == args.Length ? args : count == 0 ? null : args.Concat(new object[count - args.Length]).Take(count).ToArray()); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		// Destroy

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			Object[] list = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in list) DestroyNow(o);
		}

		/// <summary>
		/// This only marks and detaches the object; no OnDisable or OnDestroy is sent, which Unity
		/// calls on destroyed scripts.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// Instantiate: a copy of the whole hierarchy; fields that pointed into the original point
		// into the copy, arrays and serializable classes are copied, assets stay shared.

		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try
			{
				copy = CloneObject(source, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from) CopyFields(from, pair.Value, map);
			}
			finally { building--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (copy.activeInHierarchy) AwakeHierarchy(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform);
			copy.layer = source.layer;
			copy.tag = source.tag;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneObject(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		static object CloneValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(CloneValue(array.GetValue(i), map), i);
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) result.Add(CloneValue(item, map));
				return result;
			}
			// An instance of a class not marked Serializable stays shared with the original. Unity
			// does not serialize such fields, so its copy keeps what the new script's constructor
			// set.
			if (!value.GetType().IsSerializable) return value;
			object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
			map[value] = copy;
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
