// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), not the real thing: no rendering,
// no physics, no real quaternions. It keeps objects, components, scenes and resources, and a player
// loop that the host steps frame by frame on a simulated clock (Player). Only the members that the
// project's scripts and its example call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool (Object exists)
		{
			return exists != null && !exists._destroyed;
		}

		/// <summary>
		/// A copy named "&lt;name&gt;(Clone)"; a GameObject is copied with its children and
		/// components, whose Awake then runs.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			return original.Copy();
		}

		internal virtual Object Copy ()
		{
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}

		public static void Destroy (Object obj)
		{
			if (obj)
				obj.Kill();
		}

		internal virtual void Kill ()
		{
			_destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject._kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _kept;
		internal bool _asset;
		private readonly Transform _transform;

		public GameObject (string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Player._objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isAsset { get { return transform.root.gameObject._asset; } }

		public void SetActive (bool value)
		{
			_active = value;
		}

		/// <summary>
		/// The first active object of the scene with that name.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Player._objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && !o.isAsset);
		}

		public T GetComponent<T> ()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!_components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component._gameObject = this;
			_components.Add(component);
			if (component is MonoBehaviour)
				((MonoBehaviour)component).WakeIfActive();
			return component;
		}

		/// <summary>
		/// Unity's SendMessage: calls the method on every behaviour of this object that has it.
		/// </summary>
		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName);
		}

		internal IEnumerable<GameObject> Tree (bool includeInactive)
		{
			if (!includeInactive && !_active)
				yield break;
			yield return this;
			foreach (Transform child in transform._children.ToList())
				foreach (GameObject o in child.gameObject.Tree(includeInactive))
					yield return o;
		}

		internal override Object Copy ()
		{
			GameObject copy = CopyTree(this, null);
			copy.name = name + "(Clone)";
			foreach (GameObject o in copy.Tree(true))
				foreach (MonoBehaviour behaviour in o._components.OfType<MonoBehaviour>())
					behaviour.WakeIfActive();
			return copy;
		}

		private static GameObject CopyTree (GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			copy._active = source._active;
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.SetParent(parent, false);
			foreach (Component component in source._components.Skip(1))
				copy._components.Add(component.CopyTo(copy));
			foreach (Transform child in source.transform._children)
				CopyTree(child.gameObject, copy.transform);
			return copy;
		}

		internal override void Kill ()
		{
			base.Kill();
			transform.SetParent(null);
			Player._objects.Remove(this);
			foreach (Transform child in transform._children.ToList())
				child.gameObject.Kill();
			foreach (Component component in _components)
				component.Kill();
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return _gameObject.Tree(includeInactive).SelectMany(o => o._components.OfType<T>()).ToArray();
		}

		internal virtual Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy._gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation;

		public Transform parent { get { return _parent; } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }

		public Transform GetChild (int index)
		{
			return _children[index];
		}

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find (string name)
		{
			return _children.FirstOrDefault(child => child.name == name);
		}

		public void SetParent (Transform parent, bool worldPositionStays = true)
		{
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent._children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool _awoken;
		internal bool _started;

		internal void WakeIfActive ()
		{
			if (!_awoken && gameObject.activeInHierarchy && !gameObject.isAsset)
			{
				_awoken = true;
				Call("Awake");
			}
		}

		/// <summary>
		/// Calls a method without arguments by name, as the engine does; one that returns
		/// IEnumerator runs as a coroutine. An exception is logged, as Unity does, and play goes on.
		/// </summary>
		internal void Call (string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method == null)
				return;
			try
			{
				IEnumerator routine = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
				if (routine != null)
					new Routine(this, routine).Advance();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		public void StartCoroutine (string methodName)
		{
			Call(methodName);
		}
	}

	internal class Routine
	{
		private readonly MonoBehaviour _owner;
		private readonly IEnumerator _body;
		private int _frame;
		private double _resumeAt;

		internal Routine (MonoBehaviour owner, IEnumerator body)
		{
			_owner = owner;
			_body = body;
		}

		internal void Advance ()
		{
			Player._routines.Remove(this);
			try
			{
				if (!_body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			_frame = Player._frame;
			WaitForSeconds wait = _body.Current as WaitForSeconds;
			_resumeAt = Player._time + (wait == null ? 0 : wait._seconds);
			Player._routines.Add(this);
		}

		/// <summary>
		/// Resumes in a later frame: after null, once the clock reaches the wait, or once an
		/// AsyncOperation is done. It dies with its behaviour.
		/// </summary>
		internal void Step ()
		{
			AsyncOperation operation = _body.Current as AsyncOperation;
			if (!_owner)
				Player._routines.Remove(this);
			else if (_frame < Player._frame && Player._time + 1e-6 >= _resumeAt && (operation == null || operation.isDone))
				Advance();
		}
	}

	/// <summary>
	/// The host's side of the engine: scenes, the frame loop and its clock.
	/// </summary>
	public static class Player
	{
		public const float FrameTime = 0.1f;
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<Routine> _routines = new List<Routine>();
		internal static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
		private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static int _frame;
		internal static double _time;

		public static void AddScene (string name, Action build)
		{
			_scenes[name] = build;
		}

		/// <summary>
		/// The scene's objects that have no parent, oldest first.
		/// </summary>
		public static IEnumerable<GameObject> roots
		{
			get { return _objects.Where(o => o.transform.parent == null && !o.isAsset).ToList(); }
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		/// <summary>
		/// One frame: pending Starts, then every active Update, then coroutines, then scene loads.
		/// </summary>
		public static void Frame ()
		{
			_frame++;
			_time = _frame * (double)FrameTime;
			List<MonoBehaviour> behaviours = _objects.Where(o => o.activeInHierarchy && !o.isAsset)
				.SelectMany(o => o._components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b && !b._started && b.gameObject.activeInHierarchy))
			{
				behaviour.WakeIfActive();
				behaviour._started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b._started && b.gameObject.activeInHierarchy))
				behaviour.Call("Update");
			foreach (Routine routine in _routines.ToList())
				routine.Step();
			foreach (AsyncOperation load in _loads.ToList())
				load.Step();
		}

		/// <summary>
		/// Destroys every object of the scene, kept ones too, and drops pending coroutines and loads.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject root in roots)
				Object.Destroy(root);
			_routines.Clear();
			_loads.Clear();
		}

		internal static void Load (string scene)
		{
			foreach (GameObject root in roots.Where(o => !o._kept))
				Object.Destroy(root);
			_scenes[scene]();
		}
	}

	public class AsyncOperation
	{
		private readonly string _scene;
		private int _frames;

		internal AsyncOperation (string scene)
		{
			_scene = scene;
		}

		public bool isDone { get; private set; }
		public float progress { get; private set; }

		/// <summary>
		/// The scene loads on the fourth frame; progress rises by a quarter each frame before.
		/// </summary>
		internal void Step ()
		{
			if (++_frames < 4)
			{
				progress = _frames / 4f;
				return;
			}
			Player._loads.Remove(this);
			Player.Load(_scene);
			progress = 1f;
			isDone = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float _seconds;

		public WaitForSeconds (float seconds)
		{
			_seconds = seconds;
		}
	}

	public static class Application
	{
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English; }
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel (string name)
		{
			Player.Load(name);
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation load = new AsyncOperation(name);
			Player._loads.Add(load);
			return load;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine("Application: open URL " + url + " (no browser here)");
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// For the host: an empty prefab at that path, outside the scene, for it to fill.
		/// </summary>
		public static GameObject AddPrefab (string path)
		{
			GameObject prefab = new GameObject(Path.GetFileName(path));
			prefab._asset = true;
			_prefabs[path] = prefab;
			return prefab;
		}

		public static Object Load (string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// A registered prefab, else a file under Resources/ beside the program with that path and
		/// any extension: a .wav gives an AudioClip, an image a Texture.
		/// </summary>
		public static Object Load (string path, Type type)
		{
			GameObject prefab;
			Object found = null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (_prefabs.TryGetValue(path, out prefab))
				found = prefab;
			else if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					string extension = Path.GetExtension(file).ToLowerInvariant();
					if (extension == ".wav")
						found = new AudioClip(file);
					else if (extension == ".png" || extension == ".jpg")
						found = new Texture();
					if (found != null)
						found.name = Path.GetFileName(path);
				}
			}
			return type.IsInstanceOfType(found) ? found : null;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Reads the length in seconds from the WAV header: data size over bytes per second.
		/// </summary>
		internal AudioClip (string file)
		{
			byte[] bytes = File.ReadAllBytes(file);
			int position = 12;
			while (Encoding.ASCII.GetString(bytes, position, 4) != "data")
				position += 8 + BitConverter.ToInt32(bytes, position + 4);
			length = (float)BitConverter.ToInt32(bytes, position + 4) / BitConverter.ToInt32(bytes, 28);
		}

		public float length { get; private set; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play ()
		{
			Debug.Log("AudioSource: playing '" + (clip ? clip.name : "nothing") + "'");
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material ()
		{
		}

		public Material (Material source)
		{
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }

		internal override Component CopyTo (GameObject owner)
		{
			Renderer copy = (Renderer)base.CopyTo(owner);
			copy.materials = materials.Select(m => new Material(m)).ToArray();
			return copy;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// Keeps the Euler angles it was made from; no rotation is computed.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Mathf
	{
		public static int CeilToInt (float f)
		{
			return (int)Math.Ceiling(f);
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup { get { return (float)Player._time; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Downloads the whole text at once with HttpClient, so it is done when made. A failure is not
	/// thrown: it is kept in error, as the engine does.
	/// </summary>
	public class WWW
	{
		public WWW (string url)
		{
			text = string.Empty;
			try
			{
				using (HttpClient client = new HttpClient())
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (HttpRequestException e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string text { get; private set; }
		public string error { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage { English, French }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public struct ColorBlock
	{
		public Color normalColor, pressedColor, disabledColor;
	}

	public class Button : Component
	{
		public ColorBlock colors = new ColorBlock {
			normalColor = Color.white,
			pressedColor = new Color(0.78f, 0.78f, 0.78f),
			disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f)
		};
	}

	public class ScrollRect : Component
	{
		public float verticalNormalizedPosition;
	}
}
