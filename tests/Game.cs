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

	public static Player Start(string prefs = null, int seed = 1, Action setup = null)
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
		setup?.Invoke();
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

	// Flies the bird through the gaps ahead with taps, as a player would, until it has passed that
	// many pipes (or has failed).
	public static void Fly(Player player, int pipes)
	{
		for (int i = 0; i < 3600 && coreController.numPassed < pipes && !coreController.playerDidFail; i++)
		{
			var bird = characterController.characterPos;
			var gap = layoutEngine.pipeControllers.Select(p => p.getPipeMath()).Where(m => m.x + 2 > bird.z).OrderBy(m => m.x).First();
			if (bird.y < gap.y - .5f && characterController.velocity.y <= 0) player.Run("tap 540 960");
			else player.Frame();
		}
	}

	// Runs frames until the condition holds, a minute at most.
	public static void Until(Player player, Func<bool> condition)
	{
		for (int i = 0; i < 3600 && !condition(); i++) player.Frame();
	}

	// Taps where the object is drawn, as a player reading the screen would.
	public static void TapOn(Player player, UnityEngine.GameObject target)
	{
		var p = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
		player.Run($"tap {Math.Round(p.x)} {Math.Round(p.y)}");
	}

	// A started game after one run that fell, back at the menu.
	public static Player AtMenuAfterRun(string prefs = null)
	{
		var player = Start(prefs);
		player.Run("tap 540 960");
		Until(player, () => coreController.playerDidFail);
		player.Run("tap 540 960");
		player.Wait(1);
		return player;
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
