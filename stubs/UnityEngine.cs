// A stand-in for the Unity engine, which can't run here: only the members that the scripts in src/
// call, each doing its plain work, and the part a host needs to wire scripts and send them messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		public string name;

		// Nothing is freed here: a destroyed object is only deactivated.
		public static void Destroy(Object obj) {
			(obj as GameObject)?.SetActive(false);
		}

		// The stand-in unloads no scene, so every object outlives scene loads already.
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default;
		}

		// Calls the named method, private ones too, on each script of this object that has it.
		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				(component as MonoBehaviour)?.Invoke(methodName, 0f);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MonoBehaviour : Component {
		// There are no frames here, so the method runs at once, whatever the delay.
		public void Invoke(string methodName, float time) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color cyan => new Color(0, 1, 1, 1);
		public static Color clear => new Color(0, 0, 0, 0);
	}

	public record struct Color32(byte r, byte g, byte b, byte a) {
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Time {
		// Set by the host before each frame.
		public static float deltaTime;
	}

	public static class Application {
		public static string persistentDataPath => Directory.GetCurrentDirectory();
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	public static class Random {
		// max is excluded.
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour {
		protected virtual void OnEnable() {
		}

		protected virtual void OnDisable() {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : EventSystems.UIBehaviour {
		public string text;
		public Color color;
	}

	public class Button : EventSystems.UIBehaviour {
		public bool interactable = true;
	}

	public class Scrollbar : EventSystems.UIBehaviour {
		public readonly ScrollEvent onValueChanged = new ScrollEvent();
		float current;

		// Setting the value calls the listeners, as a player's drag would.
		public float value {
			get => current;
			set {
				current = value;
				onValueChanged.Invoke(value);
			}
		}

		public class ScrollEvent {
			Action<float> listeners;

			public void AddListener(Action<float> call) => listeners += call;

			public void RemoveListener(Action<float> call) => listeners -= call;

			public void Invoke(float value) => listeners?.Invoke(value);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The index last asked for, for the host to read and clear; null when none was.
		public static int? requestedScene;

		public static void LoadScene(int sceneBuildIndex) {
			requestedScene = sceneBuildIndex;
		}
	}
}
