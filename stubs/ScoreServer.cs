// Stand-in for the game's score server, reached through WWW with no network. It starts from
// scores.json beside it; getQuickStats answers the top eleven, submitHighScore stores pNum and name.
// A bad request gets an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public static class ScoreServer
{
	static List<(int score, string name)> scores = JsonSerializer.Deserialize<List<JsonElement[]>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scores.json")))
		.Select(s => (s[0].GetInt32(), s[1].GetString())).ToList();

	static string error(string message) => JsonSerializer.Serialize(new { error = message, msg = message });

	public static string Answer(string url)
	{
		var query = url.Contains('?') ? url.Substring(url.IndexOf('?') + 1) : "";
		var args = new Dictionary<string, string>();
		foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			var kv = pair.Split('=', 2);
			args[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
		}
		args.TryGetValue("f", out var f);
		if (f == "getQuickStats")
			return JsonSerializer.Serialize(new { error = (string)null, data = scores.OrderByDescending(s => s.score).Take(11).Select(s => new object[] { s.score, s.name }) });
		if (f != "submitHighScore") return error("unknown function");
		if (!args.TryGetValue("pNum", out var pNum) || !int.TryParse(pNum, out var score) || score < 0) return error("bad score");
		if (!args.TryGetValue("name", out var name) || name == "") return error("no name");
		if (!args.TryGetValue("keySecret", out var secret) || secret == "") return error("no secret");
		scores.Add((score, name));
		return JsonSerializer.Serialize(new { error = (string)null, msg = "success" });
	}
}
