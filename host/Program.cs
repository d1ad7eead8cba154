// The start: builds the scene, then plays the commands read from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		if (Environment.GetEnvironmentVariable("SEED") is string seed) UnityEngine.Random.InitState(int.Parse(seed));
		var player = new Player();
		string line;
		while ((line = Console.ReadLine()) is not null) player.Run(line);
	}
}
