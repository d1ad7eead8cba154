// The engine's player loop and the player's input: fixed 1/60 s frames of Start, Update, the
// physics step and OnGUI over the scene, driven by commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Player
{
	/// <summary>
	/// Time.deltaTime is always this 1/60 s, however long a frame really takes, so time depends
	/// only on the number of frames played.
	/// </summary>
	const float frame = 1f / 60;
	/// <summary>
	/// HashSet.Add is true only the first time a behaviour is seen, so an object that appears later
	/// gets Start on its first Frame.
	/// </summary>
	readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	/// <summary>
	/// Awake reaches only objects active now, in scene order and then in the order their components
	/// were added, before any Frame runs.
	/// </summary>
	public Player()
	{
		Scene.Build();
		foreach (var b in behaviours()) Engine.Send(b, "Awake");
	}

	/// <summary>
	/// Both the scene and the result are copied to lists, so scripts can create or destroy objects
	/// while a pass walks the snapshot.
	/// </summary>
	static List<MonoBehaviour> behaviours() =>
		Engine.scene.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents().OfType<MonoBehaviour>()).ToList();

	static void send(string message)
	{
		// The bool test skips a behaviour component destroyed earlier in the same pass.
		foreach (var b in behaviours())
			if (b) Engine.Send(b, message);
	}

	/// <summary>
	/// Start runs in the same frame before Update, so a new behaviour is started before its first
	/// Update, and physics messages come after every Update.
	/// </summary>
	public void Frame()
	{
		Time.deltaTime = frame;
		Time.time += frame;
		Time.timeSinceLevelLoad += frame;
		foreach (var b in behaviours())
			if (started.Add(b)) Engine.Send(b, "Start");
		send("Update");
		Physics.Simulate(frame);
		// Each OnGUI pass lists its fields afresh, so Screen shows only those drawn in the last
		// frame.
		GUI.fields.Clear();
		send("OnGUI");
		// Typed text is offered to one OnGUI pass only; if no field under the focus took it, it is
		// dropped.
		GUI.typed = null;
	}

	public void Wait(float seconds)
	{
		// Rounds to whole frames: 0.5 s gives 30 frames, 0.1 s gives 6 and 0.008 s gives none.
		for (int i = 0; i < Math.Round(seconds / frame); i++) Frame();
	}

	// One finger down for a frame, and up the next; the mouse follows it.
	public void Swipe(float x1, float y1, float x2, float y2, int moves)
	{
		// GUI coordinates run y down: on a 1920-high screen a touch at y 100 puts the focus at y
		// 1820.
		GUI.focus = new Vector2(x1, UnityEngine.Screen.height - y1);
		for (int i = 0; i <= moves; i++)
		{
			// moves + 1 evenly spaced points. From 0 0 to 100 200 in 10 moves, each frame steps 10
			// and 20. Max(moves, 1) keeps a tap (0 moves) from dividing by zero.
			var p = new Vector2(x1 + (x2 - x1) * i / Math.Max(moves, 1), y1 + (y2 - y1) * i / Math.Max(moves, 1));
			// The release is shown by an empty touches array, not by an Ended phase.
			Input.touches = new[] { new Touch { position = p, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
			Input.mousePosition = p;
			Input.mouseDown = i == 0;
			Frame();
		}
		Input.touches = new Touch[0];
		Input.mouseDown = false;
		// mouseUp lasts for this one release frame only.
		Input.mouseUp = true;
		Frame();
		Input.mouseUp = false;
	}

	public void Type(string text)
	{
		// The field whose rectangle holds GUI.focus takes the text, so that field must have been
		// tapped first.
		GUI.typed = text;
		Frame();
	}

	// What a renderer would show, as text: the bird, the pipes ahead in view with the screen heights
	// of the bottom and top of their gaps, visible texts, the buttons a tap reaches, text fields.
	public void Screen()
	{
		string at(Vector3 world)
		{
			var p = Camera.main.WorldToScreenPoint(world);
			return $"at {Math.Round(p.x)} {Math.Round(p.y)}";
		}
		double height(GameObject g) => Math.Round(Camera.main.WorldToScreenPoint(g.transform.position).y);
		var bird = characterController.character.position;
		Console.WriteLine($"bird {at(bird)}");
		foreach (var pipe in layoutEngine.pipeControllers.OrderBy(p => p.transform.position.z))
		{
			var p = Camera.main.WorldToScreenPoint(pipe.transform.position);
			// Only pipes with greater z than the bird, in front of the camera (screen z above 0),
			// within the screen's width and with an upper pipe not fully faded are printed.
			if (pipe.transform.position.z > bird.z && p.z > 0 && p.x >= 0 && p.x <= UnityEngine.Screen.width && pipe.pipeUpper.renderer.material.color.a > 0)
				Console.WriteLine($"pipe {pipe.name} {at(pipe.pipeSet.transform.position)} gap {height(pipe.pipeLower)} {height(pipe.pipeUpper)}");
		}
		foreach (var g in Engine.scene.ToList().Where(g => g.activeInHierarchy && g.renderer && g.renderer.material.color.a > 0))
		{
			var text = g.GetComponent<TextMesh>();
			if (text) Console.WriteLine($"text {g.name} \"{text.text}\" {at(g.transform.position)}");
			var p = Camera.main.WorldToScreenPoint(g.transform.position);
			// Listed only when a ray from the camera through its screen point hits this very
			// object first, so a covered or back-facing button is left out.
			if (touchTracker.event_names_start.Contains(g.name) && Physics.Raycast(Camera.main.ScreenPointToRay(p), out var hit, 10000) && hit.collider.gameObject == g)
				Console.WriteLine($"button {g.name} {at(g.transform.position)}");
		}
		foreach (var (rect, text) in GUI.fields)
			Console.WriteLine($"field \"{text}\" at {Math.Round(rect.x + rect.width / 2)} {Math.Round(UnityEngine.Screen.height - rect.y - rect.height / 2)}");
	}

	public void Run(string line)
	{
		// At most two parts, so type keeps the spaces in its text; blank and # lines are neither
		// echoed nor run.
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		var args = words.Length > 1 ? words[1] : "";
		// The invariant culture reads 0.5 the same whatever LANG is; a bad number, or too few of
		// them, throws out of Run.
		float[] n() => args.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
		switch (words[0])
		{
			// A tap is a zero-move swipe: one Began frame at the point, then the release frame.
			case "tap": { var a = n(); Swipe(a[0], a[1], a[0], a[1], 0); break; }
			case "swipe": { var a = n(); Swipe(a[0], a[1], a[2], a[3], 10); break; }
			case "wait": Wait(n()[0]); break;
			case "type": Type(args); break;
			// The tilt stays until the next tilt command.
			case "tilt": { var a = n(); Input.acceleration = new Vector3(a[0], a[1], a[2]); break; }
			case "screen": Screen(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}
}
