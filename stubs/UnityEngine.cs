// Stand-in for the game engine's API (UnityEngine), which can't run here: only the members that the
// scripts in src/ call. It draws and plays nothing. It records what OnGUI draws, answers the click
// and key that the player (stubs/Player.cs) hands in, and keeps PlayerPrefs in memory for the
// player to load and save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		internal AudioSource audioSource;

		public T GetComponent<T>() where T : class
		{
			return audioSource as T;
		}
	}

	public class AudioClip
	{
		public string name;
	}

	// There is no sound device: a clip played is printed by its name.
	public class AudioSource
	{
		internal static TextWriter output = TextWriter.Null;

		public void PlayOneShot(AudioClip clip)
		{
			output.WriteLine("(sound: " + clip.name + ")");
		}
	}

	// Missing art: every texture is a blank placeholder.
	public class Texture2D
	{
	}

	public class GUIStyle
	{
		public string name;
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	// A fixed portrait phone screen.
	public static class Screen
	{
		public const int width = 720;
		public const int height = 1280;
	}

	public static class GUI
	{
		// What the current OnGUI pass drew: label texts and button names in brackets.
		internal static List<string> drawn = new List<string>();
		// The name of the button the user clicked in this frame.
		internal static string clicked;

		public static void DrawTexture(Rect position, Texture2D image)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("[" + style.name + "]");
			return style.name == clicked;
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static bool escape;

		public static bool GetKey(KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}
	}

	public static class Application
	{
		// The scene asked for in this frame; the player switches after OnGUI returns.
		internal static string levelAsked;
		internal static bool quitAsked;

		public static void LoadLevel(string name)
		{
			levelAsked = name;
		}

		public static void Quit()
		{
			quitAsked = true;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}
	}

	// Values by key, as text: a key never set, or set as a float, reads as the default given.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			string text;
			int value;
			return values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString("0.0######", CultureInfo.InvariantCulture);
		}

		// Replaces every value with the "Key=Value" lines read.
		public static void Load(TextReader reader)
		{
			values.Clear();
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
				{
					values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
		}

		public static void Save(TextWriter writer)
		{
			foreach (KeyValuePair<string, string> pair in values)
			{
				writer.WriteLine(pair.Key + "=" + pair.Value);
			}
		}
	}
}
