// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts
// and the example's host call. The host does the engine's part (scenes, frames, messages); the
// few public fields marked "host:" are its hooks where Unity has no public member.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3 { public float x, y, z; }
	public struct Quaternion { public float x, y, z, w; }

	public enum KeyCode { None, Escape }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;

		/// <summary>A copy of original, named after it, placed in the running scene.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		/// <summary>host: the objects of the running scene, in the order they were made.</summary>
		public static readonly List<GameObject> sceneObjects = new List<GameObject>();

		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			sceneObjects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return sceneObjects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Collider : Component { }
	public class Canvas : Behaviour { }
	public class Camera : Behaviour { public float farClipPlane = 1000; }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public static class AudioListener { public static bool pause; }

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>host: the frame's length in seconds, before timeScale.</summary>
		public static float unscaledDeltaTime;
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public static class Input
	{
		/// <summary>host: the key pressed in this frame.</summary>
		public static KeyCode pressed;
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == pressed; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>host: the scene a script asked for, or -1.</summary>
		public static int requestedLevel = -1;
		/// <summary>host: set once a script asked the program to end.</summary>
		public static bool quitRequested;

		public static void LoadLevel(int index) { requestedLevel = index; }
		public static void Quit() { quitRequested = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>host: the saved keys, kept in memory; an int or a float each.</summary>
		public static readonly SortedDictionary<string, object> keys = new SortedDictionary<string, object>();

		public static bool HasKey(string key) { return keys.ContainsKey(key); }
		public static int GetInt(string key) { return keys.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return keys.TryGetValue(key, out var v) && v is float f ? f : 0; }
		public static void SetInt(string key, int value) { keys[key] = value; }
		public static void SetFloat(string key, float value) { keys[key] = value; }
	}
}
