// Stand-in for the Unity engine's storage and assets: PlayerPrefs kept in a plain text file, and
// Resources loaded from the Resources folder that the build copies from src/Resources (blank PNG
// placeholders and text prefab placeholders listing a tag and component types).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values;

		/// <summary>Reads the prefs from a file (null: the one beside the program), which each change then rewrites.</summary>
		internal static void Open(string path)
		{
			file = path ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
			values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		static Dictionary<string, int> Values
		{
			get {
				if (values == null) Open(null);
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + " " + p.Value)); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>The asset at that path of that type, or null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), key = path + ":" + systemTypeInstance;
			Object asset;
			if (loaded.TryGetValue(key, out asset)) return asset;
			if (File.Exists(file + ".png"))
				asset = systemTypeInstance == typeof(Sprite) ? (Object)new Sprite() : new Texture();
			else if (File.Exists(file + ".prefab")) {
				GameObject prefab = new GameObject(Path.GetFileName(path), true);
				foreach (string line in File.ReadAllLines(file + ".prefab").Where(l => l.Trim() != ""))
					if (line.StartsWith("tag ")) prefab.tag = line.Substring(4);
					else prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line.Trim())).First(t => t != null));
				asset = typeof(Component).IsAssignableFrom(systemTypeInstance) ? (Object)prefab.components.FirstOrDefault(c => systemTypeInstance.IsInstanceOfType(c)) : prefab;
			}
			if (asset != null && !systemTypeInstance.IsInstanceOfType(asset)) asset = null;
			if (asset != null) asset.name = Path.GetFileName(path);
			return loaded[key] = asset;
		}
	}
}
