// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// the console host's handle on the engine. It registers scenes, runs frames, clicks objects,
// turns objects into prefabs and resets everything between tests.
using System;
using System.Collections.Generic;
using TouchScript;

namespace UnityEngine
{
	public static class Host
	{
		sealed class Scene
		{
			internal string name;
			internal Action build;
		}

		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static int pendingLevel = -1;
		internal static int loadedLevel;

		// Raised with the scene's name after a level load.
		public static event Action<string> LevelLoaded;

		// Where Debug.Log writes; Console.Out unless the host sets it.
		public static Action<string> Log = line => Console.Out.WriteLine(line);

		// Set by Application.Quit, which also raises Quitting.
		public static bool QuitRequested { get; set; }

		public static event Action Quitting;

		// Every live scene object, active or not, in creation order; prefabs are left out.
		public static IReadOnlyList<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		internal static List<GameObject> SceneObjects
		{
			get { return objects; }
		}

		// The active scene objects with that name, in creation order.
		public static List<GameObject> FindAll(string name)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found;
		}

		internal static GameObject FindActive(string name)
		{
			foreach (GameObject go in objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		// The scene's index is its place in the order of registration, from 0.
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new Scene { name = name, build = build });
		}

		public static void ClearScenes()
		{
			scenes.Clear();
		}

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++)
			{
				if (scenes[i].name == name)
				{
					return i;
				}
			}
			throw new ArgumentException("Scene '" + name + "' is not registered with Host.RegisterScene.");
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				throw new ArgumentException("No scene with index " + index + " is registered with Host.RegisterScene.");
			}
			pendingLevel = index;
		}

		internal static void RequestQuit()
		{
			QuitRequested = true;
			Quitting?.Invoke();
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		// One frame: touch input, Start of new scripts, 2D triggers, Update, LateUpdate,
		// visibility and OnPreRender, the destroys, and a level load asked for during the frame.
		public static void Frame()
		{
			TouchManager.Instance.Apply();
			StartNewScripts();
			Physics2D.Step();
			RunScripts("Update");
			RunScripts("LateUpdate");
			Renderer.UpdateVisibility();
			Camera.SendPreRender();
			DestroyQueued();
			LoadPendingLevel();
			Time.EndFrame();
		}

		// Start reaches each new, enabled script once, before its first Update or click.
		static void StartNewScripts()
		{
			foreach (GameObject go in objects.ToArray())
			{
				List<Component> list = go.components;
				int count = list.Count;
				for (int i = 0; i < count && i < list.Count; i++)
				{
					if (list[i] is MonoBehaviour m && m.live && !m.started && !m.IsGone)
					{
						m.started = true;
						Messages.Send(m, "Start");
					}
				}
			}
		}

		static void RunScripts(string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				List<Component> list = go.components;
				int count = list.Count;
				for (int i = 0; i < count && i < list.Count; i++)
				{
					if (list[i] is MonoBehaviour m && m.live && m.started && !m.IsGone)
					{
						Messages.Send(m, message);
					}
				}
			}
		}

		// A press and release with the mouse on the object: OnMouseDown, then OnMouseUpAsButton,
		// to its enabled scripts if it is active and has an enabled Collider2D, as the engine
		// reaches only objects whose collider the mouse hits.
		public static void Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !go.components.Exists(c => c is Collider2D col && col.enabled))
			{
				return;
			}
			StartNewScripts();
			Messages.SendToObject(go, "OnMouseDown", null, true);
			Messages.SendToObject(go, "OnMouseUpAsButton", null, true);
		}

		// Takes the object and its children out of the scene: no lookups, frames or messages reach
		// them, and Object.Instantiate makes scene copies of them.
		public static void MakePrefab(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			if (!ReferenceEquals(go.transform.ParentTransform, null))
			{
				Vector3 pos = go.transform.position;
				Quaternion rot = go.transform.rotation;
				go.transform.Attach(null);
				go.transform.position = pos;
				go.transform.rotation = rot;
			}
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
			{
				if (!g.inScene)
				{
					continue;
				}
				g.inScene = false;
				prefabs.Add(g);
				foreach (Component c in g.components)
				{
					if (c is Behaviour b)
					{
						b.live = false;
					}
				}
			}
			objects.RemoveAll(g => !g.inScene);
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children)
			{
				Collect(child, into);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.IsGone)
			{
				destroyQueue.Add(obj);
			}
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					if (o.IsGone)
					{
						continue;
					}
					if (o is GameObject g)
					{
						DestroyTree(g, true);
					}
					else if (o is Component c)
					{
						if (!(c is Transform))
						{
							RemoveComponent(c);
						}
					}
					else
					{
						o.destroyed = true;
					}
				}
			}
		}

		static void RemoveComponent(Component c)
		{
			if (c is Behaviour b && b.live)
			{
				b.live = false;
				b.OnLiveChanged(false);
			}
			if (c is MonoBehaviour m && m.awoken)
			{
				Messages.Send(m, "OnDestroy");
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		// OnDisable for the live behaviours, OnDestroy for the awoken scripts, then the whole tree
		// is gone; without messages when the host resets.
		static void DestroyTree(GameObject root, bool messages)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(root.transform, tree);
			if (messages)
			{
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is Behaviour b && b.live && !c.destroyed)
						{
							b.live = false;
							b.OnLiveChanged(false);
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour m && m.awoken && !c.destroyed)
						{
							Messages.Send(m, "OnDestroy");
						}
					}
				}
			}
			root.transform.Attach(null);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				g.inScene = false;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
				}
			}
			objects.RemoveAll(g => g.destroyed);
			prefabs.RemoveAll(g => g.destroyed);
		}

		// Performs a level load asked for with Application.LoadLevel: every scene object not kept
		// by DontDestroyOnLoad is destroyed, then the scene's builder runs.
		public static void LoadPendingLevel()
		{
			if (pendingLevel < 0)
			{
				return;
			}
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && ReferenceEquals(go.transform.ParentTransform, null) && !go.keepOnLoad)
				{
					DestroyTree(go, true);
				}
			}
			loadedLevel = index;
			Scene scene = scenes[index];
			scene.build?.Invoke();
			LevelLoaded?.Invoke(scene.name);
		}

		// For tests: every object (kept ones and prefabs too) goes without messages, and time,
		// screen, random seed, touches, trigger contacts, a pending load and the quit flag start
		// over. Registered scenes stay.
		public static void Reset()
		{
			List<GameObject> all = new List<GameObject>(objects);
			all.AddRange(prefabs);
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				go.inScene = false;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			prefabs.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			loadedLevel = 0;
			QuitRequested = false;
			Time.Reset();
			Screen.Reset();
			Random.seed = 0;
			Physics2D.Reset();
			TouchManager.Instance.Reset();
		}
	}
}
