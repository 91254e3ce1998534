// Replacement for PreviewLabs.PlayerPrefs: values kept in memory, read from a file in
// Application.persistentDataPath at first use and written back by Flush.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		static double[] Numbers(string key)
		{
			return Values[key].Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		}

		static void Set(string key, params double[] v)
		{
			Values[key] = string.Join(" ", v.Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? (int)Numbers(key)[0] : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? (float)Numbers(key)[0] : defaultValue; }
		public static bool GetBool(string key, bool defaultValue = false) { return HasKey(key) ? Numbers(key)[0] != 0 : defaultValue; }
		public static void SetBool(string key, bool value) { Set(key, value ? 1 : 0); }

		public static Color GetColor(string key, Color defaultValue)
		{
			if (!HasKey(key))
				return defaultValue;
			double[] c = Numbers(key);
			return new Color((float)c[0], (float)c[1], (float)c[2], (float)c[3]);
		}

		public static void SetColor(string key, Color value) { Set(key, value.r, value.g, value.b, value.a); }

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
