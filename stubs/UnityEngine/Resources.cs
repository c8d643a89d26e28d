// Stand-in for UnityEngine.Resources and the asset types it hands out (TextAsset, AnimationClip, AudioClip): files under Resources/, else blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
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
			if (!placeholders.TryGetValue((path, key), out Object asset) || asset == null)
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (key == typeof(GameObject))
				{
					var go = new GameObject(name, false);
					go.isPlaceholder = true;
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

		static string FindFile(string path)
		{
			foreach (string dir in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				foreach (string ext in new[] { ".bytes", ".txt" })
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

		internal static void ClearCache()
		{
			placeholders.Clear();
		}
	}
}
