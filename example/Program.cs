// The host: loads "Loading", then reads commands from standard input and runs the frame loop (see README).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Loading is built and woken before any input is read; the loop then ends at the end of input
	/// or once Application.Quit has set Engine.quit.
	/// </summary>
	public static void Main()
	{
		Levels.Register();
		Engine.LoadLevel("Loading");
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; )
		{
			// The line is split at the first space: "click 10 20" gives the command click and the
			// argument "10 20", and an empty line gives the empty command, which is skipped.
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				// Invariant culture, so "0.5" parses the same under any locale.
				case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
				// Engine holds input until the next Frame, which hands it to OnGUI and clears it,
				// so each input command runs exactly one frame.
				case "click": string[] xy = argument.Split(' '); Engine.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)); Engine.Frame(); break;
				case "press": Engine.Press(argument); Engine.Frame(); break;
				case "drag": Engine.Drag(float.Parse(argument, CultureInfo.InvariantCulture)); Engine.Frame(); break;
				case "key": Engine.Key(argument); Engine.Frame(); break;
				case "show": Show(); break;
				case "objects": Objects(); break;
				case "": break;
				default: Console.WriteLine("commands: wait S, click X Y, press TEXT, drag V, key NAME, show, objects"); break;
			}
		}
		if (Engine.quit) Console.WriteLine("quit");
	}

	static void Wait(float seconds)
	{
		var clock = Stopwatch.StartNew();
		// The 1e-4 margin absorbs float rounding: sixty steps of 1/60 can land just under 1, and
		// "wait 1" would otherwise run a 61st frame.
		for (float start = Time.time; Time.time - start < seconds - 1e-4f && !Engine.quit; )
		{
			Engine.Frame();
			// This keeps game time from outrunning the wall clock: if a 1/60 s frame (16.7 ms)
			// took 5 ms, ahead is 11 and the loop sleeps 11 ms.
			int ahead = (int)((Time.time - start) * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (Drawn d in Engine.drawn) Console.WriteLine(d);
		// This enumerates a copy of the object list; for each line it prints the point count, the
		// first point and the middle one at Count/2.
		foreach (GameObject g in Engine.objects.ToList())
			foreach (Component c in g.components)
				if (c is GUITexture t && t.enabled) Console.WriteLine("guitexture \"" + t.texture.name + "\" inset " + t.pixelInset + " colour " + t.color);
				else if (c is GUIText text && text.enabled) Console.WriteLine("guitext \"" + text.text + "\"");
				else if (c is LineRenderer l && l.enabled && l.positions.Count > 0)
					Console.WriteLine("line \"" + g.name + "\" " + l.positions.Count + " points from " + l.positions[0] + " to " + l.positions[l.positions.Count / 2] + " colour " + l.startColor);
	}

	static void Objects()
	{
		foreach (GameObject g in Engine.objects.ToList())
		{
			Console.WriteLine(g.name + " at " + g.transform.position);
			foreach (Component c in g.components)
				if (c is Light light) Console.WriteLine("  light " + light.color);
				else if (c is AudioSource a) Console.WriteLine("  audio " + (a.clip ? a.clip.name : "none") + (a.isPlaying ? " playing" : " stopped") + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) + (a.lastOneShot ? " one shot " + a.lastOneShot.name : ""));
				else if (c is Rigidbody r) Console.WriteLine("  rigidbody velocity " + r.velocity);
				else if (c is ParticleEmitter p) Console.WriteLine("  particles " + (p.emit ? "emitting" : "still") + ", " + p.emitted + " emitted");
				else if (c is Renderer renderer && !(c is LineRenderer)) Console.WriteLine("  renderer " + (renderer.enabled ? "shown" : "hidden"));
				else if (c is Camera) Console.WriteLine("  camera looking " + g.transform.forward);
		}
	}
}
