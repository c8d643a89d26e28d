using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace FizHost
{
	/// <summary>
	/// The start: does the Unity host's part. Builds the main scene, runs the frame loop and reads typed commands,
	/// one a line, running one frame between commands (see README).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Run(Console.In, Console.Out);
			return 0;
		}

		public static void Run(TextReader input, TextWriter output)
		{
			// Build the scene and run one frame before reading any command, so the first command
			// acts on a scene that has already been through a frame, as every later command does.
			MainScene.Build();
			Engine.RunFrame();
			string line;
			// Reading stops at end of input or once the engine has quit. Blank lines and lines
			// starting with '#' are skipped and run no frame.
			while (!Engine.HasQuit && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				// Only "quit" returns false. It leaves the loop without running a further frame.
				if (!Execute(line, output))
				{
					break;
				}
				Engine.RunFrame();
			}
			// Quit runs only if the engine has not quit already, so it is never called twice.
			if (!Engine.HasQuit)
			{
				Engine.Quit();
			}
			output.Flush();
		}

		static bool Execute(string line, TextWriter output)
		{
			// Split into at most three parts, so the third part keeps its inner spaces (for
			// example, the text for "type").
			string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "click":
					// The path is everything after the five letters of "click", so it may contain
					// spaces. The split words are not used here.
					With(line.Substring(5).Trim(), output, go => UICamera.Click(go));
					break;
				case "type":
					With(arg, output, go => UICamera.Type(go, words.Length > 2 ? words[2] : string.Empty));
					break;
				case "drag":
					GameObject from = Find(arg);
					GameObject to = words.Length > 2 ? Find(words[2]) : null;
					if (from == null || to == null)
					{
						output.WriteLine("not found: " + (from == null ? arg : (words.Length > 2 ? words[2] : string.Empty)));
						break;
					}
					// Placeholder art has no layout: where the two ends meet, the touch moves leftward, as from a list onto the grid.
					Vector2 start = UICamera.ScreenPosition(from);
					Vector2 end = UICamera.ScreenPosition(to);
					// Squared lengths are compared, so no square root is needed. Ends closer than
					// 100 pixels are replaced by a point 200 pixels left of the start.
					if ((end - start).sqrMagnitude < 100f * 100f)
					{
						end = start + new Vector2(-200f, 0f);
					}
					// Each drag step runs one frame. The drag is cut into 8 steps.
					foreach (object step in UICamera.Drag(from, to, start, end, 8))
					{
						Engine.RunFrame();
					}
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(arg, true, out key))
					{
						Input.PressKey(key);
					}
					else
					{
						output.WriteLine("unknown key: " + arg);
					}
					break;
				case "wait":
					// Invariant culture means "0.5" parses the same under any locale. A missing or
					// malformed argument throws.
					Engine.RunFor(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "screen":
					Screen(output);
					break;
				case "pause":
					// The app goes to the background and comes back: no frame runs in between.
					Engine.Pause(true);
					Engine.Pause(false);
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + words[0]);
					break;
			}
			return true;
		}

		static void With(string path, TextWriter output, Action<GameObject> act)
		{
			GameObject go = Find(path);
			if (go == null)
			{
				output.WriteLine("not found: " + path);
			}
			else
			{
				act(go);
			}
		}

		/// <summary>
		/// The first active object along the '/'-separated names from a root; `Name#N` takes the N-th active one of
		/// that name among its siblings (list items and menu entries share their prefab's name).
		/// </summary>
		public static GameObject Find(string path)
		{
			// Null or empty paths find nothing.
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			string[] names = path.Split('/');
			return Find(Engine.RootObjects.Select(x => x.transform), names, 0);
		}

		/// <summary>
		/// Depth-first search with backtracking: if a matching candidate has no match further down,
		/// the next candidate of that name is tried.
		/// </summary>
		static GameObject Find(IEnumerable<Transform> candidates, string[] names, int index)
		{
			string[] nameAndNumber = names[index].Split('#');
			// "#N" is 1-based and N must be an integer. For example, "Grid/Item#2" takes the
			// second active "Item" under "Grid". Without "#", every active namesake is tried in
			// order.
			int number = nameAndNumber.Length > 1 ? int.Parse(nameAndNumber[1]) : 0;
			foreach (Transform t in candidates.Where(x => x.gameObject.activeInHierarchy && x.name == nameAndNumber[0]).Skip(Math.Max(number - 1, 0)).Take(number > 0 ? 1 : int.MaxValue))
			{
				// The last name returns the object itself. Earlier names search only that object's
				// direct children.
				GameObject found = index == names.Length - 1 ? t.gameObject : Find(t.Cast<Transform>(), names, index + 1);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>The stand-in for drawing the screen: every active, enabled label, sprite name, checkbox and slider, and the buttons with no label.</summary>
		static void Screen(TextWriter output)
		{
			foreach (GameObject root in Engine.RootObjects)
			{
				Screen(root.transform, root.name, output);
			}
		}

		/// <summary>
		/// Returns null for an empty array, so callers can use one null check.
		/// </summary>
		static T First<T>(T[] components) where T : Component
		{
			return components.Length > 0 ? components[0] : null;
		}

		static void Screen(Transform t, string path, TextWriter output)
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			// A label with text takes precedence. A listener-only object is printed as "(button)",
			// so a button with a label appears under its text.
			UILabel label = First(t.GetComponents<UILabel>());
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			{
				output.WriteLine(path + ": " + label.text.Replace("\n", "\\n"));
			}
			else if (First(t.GetComponents<UIEventListener>()) != null)
			{
				output.WriteLine(path + ": (button)");
			}
			UISprite sprite = First(t.GetComponents<UISprite>());
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			{
				output.WriteLine(path + ": [" + sprite.spriteName + "]");
			}
			UICheckbox checkbox = First(t.GetComponents<UICheckbox>());
			if (checkbox != null && checkbox.enabled)
			{
				output.WriteLine(path + ": " + (checkbox.isChecked ? "[x]" : "[ ]"));
			}
			UISlider slider = First(t.GetComponents<UISlider>());
			if (slider != null && slider.enabled)
			{
				output.WriteLine(path + ": " + slider.sliderValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			}
			// Only active children are numbered, the same set that Find counts.
			List<Transform> children = t.Cast<Transform>().Where(x => x.gameObject.activeInHierarchy).ToList();
			foreach (Transform child in children)
			{
				// Namesakes are numbered 1-based among active siblings, matching Find's "#N".
				// Unique names get no suffix: two "Item" children print as "Item#1" and "Item#2".
				List<Transform> namesakes = children.FindAll(x => x.name == child.name);
				Screen(child, path + "/" + child.name + (namesakes.Count > 1 ? "#" + (namesakes.IndexOf(child) + 1) : ""), output);
			}
		}
	}
}
