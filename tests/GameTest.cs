using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh, with its own data folder and no static state left over.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Console.SetOut(output);
		Restart();
	}

	/// <summary>A new start of the program on the same saved data: statics are emptied (data
	/// tables kept) as a new process would have them.</summary>
	protected void Restart()
	{
		foreach (Assembly a in new[] { typeof(GameMgr), typeof(GameObject), typeof(Program) }.Select(t => t.Assembly))
			foreach (Type type in a.GetTypes().SelectMany(t => Bases(t)).Where(t => !t.ContainsGenericParameters).Distinct())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.IsLiteral || f.IsInitOnly ? null : f.GetValue(null);
					if (v is IList list && !(v is Array))
						list.Clear();
					else if (v != null && !(v is Array))
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
		Time.timeScale = 1;
		Program.Start();
	}

	static System.Collections.Generic.IEnumerable<Type> Bases(Type t)
	{
		for (; t != null && t != typeof(object); t = t.BaseType)
			yield return t;
	}

	/// <summary>Runs commands as typed; returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines)
			Program.Run(line);
		return output.ToString().Substring(from);
	}

	/// <summary>The value of the visible text with that name drawn on top.</summary>
	protected string Text(string name)
	{
		return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Last(t => t != null).text;
	}

	protected bool Visible(string name)
	{
		return Engine.Objects.Any(g => g.name == name && g.activeInHierarchy);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}
}
