// Starts the game in this process the way the host does, first putting every static of the game,
// the engine stand-in and the host back to its first value, as a new process has them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static StringWriter output;

	public static Player Start(string prefs = null, int seed = 1)
	{
		foreach (var type in new[] { typeof(coreController), typeof(UnityEngine.Object), typeof(Player) }.SelectMany(a => a.Assembly.GetTypes()))
		{
			if (type.IsGenericTypeDefinition || type.Name.StartsWith("<")) continue;
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer is not null) rerun(type.TypeInitializer);
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs ?? NewPrefs());
		rerun(typeof(UnityEngine.PlayerPrefs).TypeInitializer);
		UnityEngine.Random.InitState(seed);
		output = new StringWriter();
		Console.SetOut(output);
		var player = new Player();
		player.Frame();
		return player;
	}

	// Reflection will not run a type initializer twice; a call from IL will.
	static void rerun(ConstructorInfo initializer)
	{
		var method = new DynamicMethod("rerun", null, Type.EmptyTypes, typeof(Game).Module, true);
		var il = method.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}

	public static string NewPrefs() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	// Lines printed since the last call.
	public static string Printed()
	{
		var text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}
