// Stand-in for UnityEngine.Resources and the asset types it hands out (TextAsset, AnimationClip, AudioClip): files under Resources/, else blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Serves Resources.Load from files under a Resources folder. Text assets are read fresh from
	/// .bytes or .txt. Other requests get one cached placeholder per path and type, a GameObject
	/// for components and plain objects, whose children and component fields a .prefab layout file
	/// can fill in.
	/// </summary>
	public class TextAsset : Object
	{
		byte[] _bytes;

		public TextAsset()
		{
			_bytes = new byte[0];
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			_bytes = bytes;
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(_bytes); }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// A TextAsset from Resources/&lt;path&gt;.bytes (or .txt) next to the binaries or in the working folder;
		/// for anything else with no file, a blank placeholder named after the last path segment (the same one on every call).
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null)
				{
					return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
				}
			}
			if (systemTypeInstance == typeof(TextAsset))
			{
				return null;
			}
			Type key = systemTypeInstance == typeof(Object) || typeof(Component).IsAssignableFrom(systemTypeInstance) ? typeof(GameObject) : systemTypeInstance;
			// Unity's Resources.Load returns null when nothing is found at the path. This stub
			// never does for these types.
			if (!placeholders.TryGetValue((path, key), out Object asset) || asset == null)
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (key == typeof(GameObject))
				{
					var go = new GameObject(name, false);
					go.isPlaceholder = true;
					LoadLayout(go, path);
					asset = go;
				}
				else
				{
					asset = (Object)Activator.CreateInstance(key, true);
					asset.name = name;
				}
				placeholders[(path, key)] = asset;
			}
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				return ((GameObject)asset).GetComponent(systemTypeInstance);
			}
			return asset;
		}

		/// <summary>
		/// The layout that a prefab's code reads through components (e.g. a scene's path nodes), from Resources/&lt;path&gt;.prefab:
		/// one line a component, `child/path | Type | field=value; field=child/path,child/path; position=x,y`; `.` is the root.
		/// </summary>
		static void LoadLayout(GameObject go, string path)
		{
			string file = FindFile(path, ".prefab");
			if (file == null)
			{
				return;
			}
			var assemblies = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies;
			var lines = new List<string[]>();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('|');
				if (parts.Length >= 2 && !line.TrimStart().StartsWith("#"))
				{
					lines.Add(parts);
					Transform t = Child(go, parts[0].Trim());
					foreach (Assembly assembly in assemblies)
					{
						Type type = assembly.GetType(parts[1].Trim());
						if (type != null)
						{
							t.gameObject.AddComponent(type);
							break;
						}
					}
				}
			}
			foreach (string[] parts in lines)
			{
				Transform t = Child(go, parts[0].Trim());
				Component component = t.GetComponents<Component>().Last(c => c.GetType().Name == parts[1].Trim());
				foreach (string setting in parts.Length > 2 ? parts[2].Split(';', StringSplitOptions.RemoveEmptyEntries) : new string[0])
				{
					string[] kv = setting.Split('=', 2);
					string[] values = kv[1].Split(',');
					if (kv[0].Trim() == "position")
					{
						t.localPosition = new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), 0f);
						continue;
					}
					FieldInfo field = component.GetType().GetField(kv[0].Trim(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
					Array items = Array.CreateInstance(element, values.Length);
					for (int i = 0; i < values.Length; i++)
					{
						string v = values[i].Trim();
						items.SetValue(typeof(Component).IsAssignableFrom(element) ? Child(go, v).GetComponent(element) : Convert.ChangeType(v, element, CultureInfo.InvariantCulture), i);
					}
					field.SetValue(component, field.FieldType.IsArray ? items : items.GetValue(0));
				}
			}
		}

		static Transform Child(GameObject go, string path)
		{
			return path == "." ? go.transform : go.transform.Find(path);
		}

		static string FindFile(string path, params string[] extensions)
		{
			foreach (string dir in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				foreach (string ext in extensions.Length > 0 ? extensions : new[] { ".bytes", ".txt" })
				{
					string file = Path.Combine(dir, "Resources", path + ext);
					if (File.Exists(file))
					{
						return file;
					}
				}
			}
			return null;
		}
	}
}
