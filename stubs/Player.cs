// Stand-in for the engine's player, which can't run here. It loads a scene (the class of that name
// in src/), fills its public fields as the scene would, calls Start, then runs frames (Update, then
// OnGUI) and prints what OnGUI draws. Input is one command a line: a button's name clicks it,
// "Escape" presses Escape for one frame. PlayerPrefs live in PlayerPrefs.txt between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	const string PrefsFile = "PlayerPrefs.txt";
	const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static MonoBehaviour scene;
	static List<string> screen;

	static int Main(string[] args)
	{
		if (File.Exists(PrefsFile))
		{
			using (TextReader reader = File.OpenText(PrefsFile))
			{
				PlayerPrefs.Load(reader);
			}
		}
		bool started = Run(args.Length > 0 ? args[0] : "Startup", Console.In, Console.Out);
		using (TextWriter writer = File.CreateText(PrefsFile))
		{
			PlayerPrefs.Save(writer);
		}
		return started ? 0 : 1;
	}

	// Plays from the scene named until Application.Quit or the end of input. False when that scene
	// is not part of this code.
	public static bool Run(string sceneName, TextReader input, TextWriter output)
	{
		AudioSource.output = output;
		Application.quitAsked = false;
		if (!LoadScene(sceneName, output))
		{
			return false;
		}
		RunFrames(output);
		string command;
		while (!Application.quitAsked && (command = input.ReadLine()) != null)
		{
			command = command.Trim();
			if (command.Length == 0)
			{
				continue;
			}
			if (command == "Escape")
			{
				Input.escape = true;
			}
			else if (screen.Contains("[" + command + "]"))
			{
				GUI.clicked = command;
			}
			else
			{
				output.WriteLine("There is no button " + command + " on this screen.");
				continue;
			}
			RunFrames(output);
		}
		return true;
	}

	static bool LoadScene(string name, TextWriter output)
	{
		Type type = typeof(Player).Assembly.GetType(name);
		if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
		{
			output.WriteLine("Scene " + name + " was asked for; it is not part of this code.");
			return false;
		}
		scene = (MonoBehaviour)Activator.CreateInstance(type);
		scene.audioSource = new AudioSource();
		foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(GUIStyle))
			{
				field.SetValue(scene, new GUIStyle { name = field.Name });
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(scene, new AudioClip { name = field.Name });
			}
			else if (field.FieldType == typeof(Texture2D))
			{
				field.SetValue(scene, new Texture2D());
			}
		}
		output.WriteLine("== " + name + " ==");
		Call("Start");
		return true;
	}

	// Runs frames until what OnGUI draws stops changing, switching scenes as they are asked for,
	// then prints the screen.
	static void RunFrames(TextWriter output)
	{
		List<string> last = null;
		while (true)
		{
			GUI.drawn = new List<string>();
			Call("Update");
			Call("OnGUI");
			GUI.clicked = null;
			Input.escape = false;
			string asked = Application.levelAsked;
			Application.levelAsked = null;
			if (Application.quitAsked)
			{
				return;
			}
			if (asked != null && LoadScene(asked, output))
			{
				last = null;
				continue;
			}
			if (last != null && last.SequenceEqual(GUI.drawn))
			{
				break;
			}
			last = GUI.drawn;
		}
		screen = last;
		foreach (string line in screen)
		{
			output.WriteLine(line);
		}
	}

	static void Call(string method)
	{
		MethodInfo info = scene.GetType().GetMethod(method, Own);
		if (info != null)
		{
			info.Invoke(scene, null);
		}
	}
}
