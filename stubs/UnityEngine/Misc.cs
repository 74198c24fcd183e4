// Stand-in for the Unity engine (written from the game's calls, not Unity's code): prefs, levels,
// resources, the log, and the plain components that only hold what the scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// Kept in a file, so a later run reads what an earlier one saved.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> data;
		static string dataPath;

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null || dataPath != path)
				{
					dataPath = path;
					data = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(a => a[0], a => a[1]) : new Dictionary<string, string>();
				}
				return data;
			}
		}

		public static bool HasKey(string key)
		{
			return Data.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return HasKey(key) && int.TryParse(Data[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float v;
			return HasKey(key) && float.TryParse(Data[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			Data.Clear();
			Set(null, null);
		}

		/// <summary>
		/// Every change rewrites the whole file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, string value)
		{
			if (key != null)
			{
				Data[key] = value;
			}
			File.WriteAllLines(path, Data.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		// Ends the scene: the host loads the level named.
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			return Engine.resources.TryGetValue(path, out o) ? o : null;
		}
	}

	// Lines go to standard output; a line repeated at once is counted, not printed again.
	public static class Debug
	{
		static string last;
		static int repeats;

		public static void Log(object message)
		{
			string line = message + "";
			if (line == last)
			{
				repeats++;
				return;
			}
			if (repeats > 0)
			{
				Console.WriteLine("(repeated " + repeats + " more times)");
			}
			Console.WriteLine(line);
			last = line;
			repeats = 0;
		}

		/// <summary>
		/// Warnings, and errors below, print as plain lines here, where Unity marks each by its
		/// severity.
		/// </summary>
		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity's debug line in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Animator and AudioSource calls do nothing in this stub.
		/// </summary>
		public void SetTrigger(string name)
		{
		}

		public void SetFloat(string name, float value)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float fogDensity;
	}

	public class Canvas : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class MeshRenderer : Component
	{
	}

	public class MeshFilter : Component
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : UnityEngine.MonoBehaviour
	{
	}
}
