// The engine's part for the scripts in src/: loads the scene, forwards the player's actions read
// from standard input, runs the clock, and prints what the player sees after each action.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Lean.Localization;
using MyLibrary;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The scene: a canvas with the controllers and their dialogs, and a slider feeding a
	/// localized text. Fields are set first, then Awake runs on each object.
	/// </summary>
	public class Scene
	{
		public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };
		public readonly GameObject Canvas = new GameObject("Canvas");
		public readonly Dictionary<string, Component> Components = new Dictionary<string, Component>();
		public readonly ConfigController Config;
		public readonly Slider Slider;
		public readonly Text Text;

		public Scene(GameConfig config)
		{
			Config = Add<ConfigController>(Canvas);
			Config.config = config;
			// The dialogs start hidden; the rate dialog's parts open on its first question.
			string[] fields = { "termsDialogOverlay", "termsDialog", "rateDialogOverlay", "rateDialog", "rewardDialog", "gdprScreen",
				"rateEnjoyText", "rateYesButton", "rateNoButton", "rateReviewText", "rateReviewButton", "rateFeedbackButton" };
			for (int i = 0; i < fields.Length; i++)
			{
				typeof(ConfigController).GetField(fields[i]).SetValue(Config, Child(i < 6 ? Canvas : Config.rateDialog, fields[i], i >= 6 && i < 9));
			}
			Add<AdsController>(Canvas);
			Slider = Add<Slider>(Child(Canvas, "Slider", true));
			GameObject label = Child(Canvas, "Text", true);
			Text = Add<Text>(label);
			LeanLocalizedTextArgs textArgs = Add<LeanLocalizedTextArgs>(label);
			textArgs.Phrase = "Value: {0}";
			LeanSliderToArg sliderToArg = Add<LeanSliderToArg>(Slider.gameObject);
			sliderToArg.Slider = Slider;
			sliderToArg.LocalizedTextArgs = textArgs;
			Slider.onValueChanged.AddListener(sliderToArg.OnValueChanged);
			foreach (GameObject loaded in new[] { Canvas, Slider.gameObject, label })
			{
				loaded.SendMessage("Awake");
			}
		}

		T Add<T>(GameObject owner) where T : Component, new()
		{
			T component = owner.AddComponent<T>();
			Components[typeof(T).Name] = component;
			return component;
		}

		static GameObject Child(GameObject parent, string name, bool shown)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			child.SetActive(shown);
			return child;
		}

		/// <summary>
		/// The shown objects under the canvas in sibling order, the last drawn on top, each with
		/// its shown children in brackets; then the slider's text.
		/// </summary>
		public string Shown()
		{
			return Shown(Canvas.transform) + " | " + Text.text;
		}

		static string Shown(Transform parent)
		{
			List<string> shown = new List<string>();
			foreach (Transform child in parent)
			{
				if (child.gameObject.activeSelf)
				{
					string children = Shown(child);
					shown.Add(child.gameObject.name + (children == "" ? "" : " [" + children + "]"));
				}
			}
			return string.Join(", ", shown);
		}

		/// <summary>Runs one action of the player, a game script or the engine.</summary>
		public void Run(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words[0])
			{
				case "wait":
					MonoBehaviour.RunFrames(float.Parse(words[1], CultureInfo.InvariantCulture));
					return;
				case "slider":
					Slider.value = float.Parse(words[1], CultureInfo.InvariantCulture);
					return;
				case "pref":
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
					return;
			}
			bool print = words[0] == "print";
			string[] member = words[print ? 1 : 0].Split('.');
			if (member.Length != 2 || !Components.TryGetValue(member[0], out Component component))
			{
				throw new ArgumentException("unknown action: " + line);
			}
			FieldInfo field = component.GetType().GetField(member[1]);
			MethodInfo method = component.GetType().GetMethod(member[1]);
			if (print && field != null)
			{
				Console.WriteLine(JsonSerializer.Serialize(field.GetValue(component), Json));
			}
			else if (!print && method != null)
			{
				method.Invoke(component, method.GetParameters().Select((parameter, i) => Convert.ChangeType(words[i + 1], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			}
			else if (!print && field != null)
			{
				field.SetValue(component, Convert.ChangeType(words[1], field.FieldType, CultureInfo.InvariantCulture));
			}
			else
			{
				throw new ArgumentException("unknown member: " + line);
			}
		}
	}

	public static class Program
	{
		/// <summary>Loads the scene with the config file named first, then runs an action a line until input ends.</summary>
		public static void Main(string[] args)
		{
			Scene scene = new Scene(JsonSerializer.Deserialize<GameConfig>(File.ReadAllText(args[0]), Scene.Json));
			Console.WriteLine(scene.Shown());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "")
				{
					continue;
				}
				try
				{
					scene.Run(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + (e.InnerException ?? e).Message);
				}
				Console.WriteLine(scene.Shown());
			}
		}
	}
}
