// Stand-in for the Unity player loop: runs frames, sends the scripts' messages by name in Unity's
// order, loads scenes through builders that the host registers, and clones objects. Not the real engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> fresh = new List<Component>();
        internal static float gameTime;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static List<Action> later = new List<Action>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static string activeScene = string.Empty;

        /// <summary>Every line printed, for the tests to read.</summary>
        public static List<string> Output = new List<string>();
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static List<string> Drawn = new List<string>();
        public static bool QuitRequested;

        public static void AddScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Takes the object out of the scene: it never runs and is never found.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (GameObject go in Tree(prefab))
            {
                objects.Remove(go);
                fresh.RemoveAll(c => c.gameObject == go);
            }
        }

        internal static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Runs the action at the end of the next frame, as an SDK's answer arrives.</summary>
        internal static void Later(Action action)
        {
            later.Add(action);
        }

        public static void Frame()
        {
            gameTime += Time.deltaTime;
            keys = pressed;
            pressed = new HashSet<KeyCode>();
            List<Action> answers = later;
            later = new List<Action>();
            Wake();
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                scripts.AddRange(go.GetComponents<MonoBehaviour>());
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s) && !s.started)
                {
                    s.started = true;
                    Send(s, "Start");
                }
            }
            SendAll(scripts, "Update");
            Drawn.Clear();
            SendAll(scripts, "OnGUI");
            foreach (Action answer in answers)
            {
                Run(answer, "answer");
            }
            RemoveDue();
            if (pendingScene != null)
            {
                // The load completes in the same frame that asked for it; Unity's LoadScene
                // completes in the next frame.
                Load();
                RemoveDue();
            }
            keys.Clear();
        }

        /// <summary>Removes every object, kept ones too, and clears all that a test may leave behind.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            fresh.Clear();
            later.Clear();
            pressed.Clear();
            keys.Clear();
            Output.Clear();
            Drawn.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            gameTime = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            PlayerPrefs.Load(null);
        }

        static bool Runs(MonoBehaviour s)
        {
            return s && s.enabled && s.gameObject.activeInHierarchy;
        }

        static void SendAll(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s) && s.started)
                {
                    Send(s, message);
                }
            }
        }

        static void Send(Component c, string message)
        {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                Run(() => method.Invoke(c, null), c.GetType().Name + "." + message);
            }
        }

        /// <summary>An exception is logged, as Unity logs it, and the frame goes on.</summary>
        public static void Run(Action action, string where)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (in " + where + ")");
            }
        }

        /// <summary>Awake, then OnEnable, for each new script still there, in the order made.</summary>
        static void Wake()
        {
            List<Component> woken = fresh;
            fresh = new List<Component>();
            foreach (Component c in woken)
            {
                // Awake waits for the next frame, or for the end of a load or clone, and is sent
                // even on an inactive object; OnEnable needs only the script to be enabled. Unity
                // sends Awake as soon as a component is added to an active object and sends
                // neither message while the object is inactive.
                if (c && c is MonoBehaviour)
                {
                    Send(c, "Awake");
                }
                if (c && c is MonoBehaviour && ((MonoBehaviour)c).enabled)
                {
                    Send(c, "OnEnable");
                }
            }
        }

        static void RemoveDue()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyAt <= gameTime)
                {
                    Remove(go);
                }
            }
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> all = new List<GameObject> { root };
            for (int i = 0; i < all.Count; i++)
            {
                all[i].transform.children.ForEach(t => all.Add(t.gameObject));
            }
            return all;
        }

        /// <summary>OnDisable, then OnDestroy, on each script of the object and its children.</summary>
        internal static void Remove(GameObject root)
        {
            if (!root)
            {
                return;
            }
            foreach (GameObject go in Tree(root))
            {
                foreach (MonoBehaviour s in go.GetComponents<MonoBehaviour>())
                {
                    // Every script gets both messages, even disabled ones or ones that never woke;
                    // Unity sends OnDisable only to enabled scripts and OnDestroy only where the
                    // object was once active.
                    Send(s, "OnDisable");
                    Send(s, "OnDestroy");
                }
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.SetParent(null);
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            Action builder;
            if (!scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Remove(go);
                }
            }
            activeScene = name;
            Print("scene " + name);
            builder();
            Wake();
        }

        /// <summary>
        /// Copies the object with its children and components. Field values are copied, and
        /// references to objects inside the copied hierarchy point at the copy's own.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                for (Type t = pair.Key.GetType(); pair.Key is Behaviour && t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private and non-serialized ones too, while
                    // Unity copies only serialized fields. Components that are not Behaviours keep
                    // a new instance's defaults.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        Object reference = value as Object;
                        f.SetValue(pair.Value, reference != null && map.ContainsKey(reference) ? map[reference] : value);
                    }
                }
            }
            Wake();
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = original.active;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.GetRange(1, original.components.Count - 1))
            {
                Component component = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }
}
