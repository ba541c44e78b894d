/*
 * Plays the built level in a fixed-step loop of 0.02-second frames, paced to wall-clock time. Each
 * frame turns pending console keys into axis values, key presses or direct script calls, and
 * releases them after short timeouts. It then drives the attack and weapon-switch animator states
 * by hand, steps the engine and prints a status line once per simulated second. The loop ends on
 * an "Application.Quit" log line, on any scene load, or when the --seconds limit is reached.
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the level, then plays it in real time in a terminal. Arrows or WASD move,
/// F attack, Space stealth kill, J climb, Q stab, 1/2/3 weapons, R walk/run, P pause, Escape leaves.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		// For example, "--seconds 10" ends the run after 500 frames. Any other arguments run with
		// no limit, and float.Parse throws on a non-number.
		float limit = args.Length == 2 && args[0] == "--seconds" ? float.Parse(args[1]) : float.MaxValue;
		bool quit = false;
		// Application.Quit only logs that exact text, so the log event is the only way the loop
		// learns of it.
		Application.logMessageReceived += (message, stack, type) => quit |= message == "Application.Quit";
		Level level = Level.Build();
		Console.WriteLine("Arrows/WASD move, F attack, Space stealth kill, J climb, Q stab, 1/2/3 weapon, R walk/run, P pause, Escape quits.");
		var clock = Stopwatch.StartNew();
		float frames = 0, axisUntil = 0, keyUntil = 0, swingEnd = -1, switchEnd = -1, nextStatus = 0;
		KeyCode? held = null;
		while (!quit && Application.loadedLevelName == "" && frames * 0.02f < limit)
		{
			float now = frames * 0.02f;
			// Console.KeyAvailable throws when input is redirected, so piped input skips key
			// reading entirely.
			while (!Console.IsInputRedirected && Console.KeyAvailable)
			{
				ConsoleKey key = Console.ReadKey(true).Key;
				float h = key == ConsoleKey.LeftArrow || key == ConsoleKey.A ? -1 : key == ConsoleKey.RightArrow || key == ConsoleKey.D ? 1 : 0;
				float v = key == ConsoleKey.DownArrow || key == ConsoleKey.S ? -1 : key == ConsoleKey.UpArrow || key == ConsoleKey.W ? 1 : 0;
				// A move key holds the stick for 0.3 seconds, and key auto-repeat keeps extending
				// it.
				if (h != 0 || v != 0) { Engine.SetAxis("Horizontal", h); Engine.SetAxis("Vertical", v); axisUntil = now + 0.3f; }
				KeyCode? code = key switch { ConsoleKey.F => KeyCode.F, ConsoleKey.J => KeyCode.J, ConsoleKey.Q => KeyCode.Q, ConsoleKey.Spacebar => KeyCode.Space, ConsoleKey.Escape => KeyCode.Escape, _ => null };
				if (code != null) { Engine.Press(code.Value); held = code; keyUntil = now + 0.2f; }
				// D1, D2 and D3 give weapon types 0, 1 and 2.
				if (key >= ConsoleKey.D1 && key <= ConsoleKey.D3) level.Player.GetComponent<WeaponManager>().ChangeWeapon(key - ConsoleKey.D1);
				if (key == ConsoleKey.R) InputHandler.Instance.RunWalk();
				if (key == ConsoleKey.P) { if (Time.timeScale == 0) ButtonScript.Instance.Resume(); else ButtonScript.Instance.Pause(); }
			}
			if (now >= axisUntil) { Engine.SetAxis("Horizontal", 0); Engine.SetAxis("Vertical", 0); }
			if (held != null && now >= keyUntil) { Engine.Release(held.Value); held = null; }

			// The animator controller is art: the attack swing and the weapon switch states are played here.
			if (swingEnd < 0 && level.Animator.GetBool("Attack")) { new AttackAnimation().OnStateEnter(level.Animator, default, 1); swingEnd = now + 0.5f; }
			else if (swingEnd >= 0 && now >= swingEnd)
			{
				// A press during the swing (AgainAttack) chains the next swing, as the controller's combo does.
				bool again = level.Animator.GetBool("AgainAttack");
				new AttackAnimation().OnStateExit(level.Animator, default, 1);
				swingEnd = -1;
				if (again) { new AttackAnimation().OnStateEnter(level.Animator, default, 1); swingEnd = now + 0.5f; }
			}
			if (switchEnd < 0 && level.Animator.GetBool("ChangeWeapon")) { new ChangeWeaponAnimation().OnStateEnter(level.Animator, default, 0); switchEnd = now + 0.5f; }
			else if (switchEnd >= 0 && now >= switchEnd) { new ChangeWeaponAnimation().OnStateExit(level.Animator, default, 0); switchEnd = -1; }

			Engine.Step(0.02f);
			frames++;
			if (now >= nextStatus && Application.loadedLevelName == "")
			{
				// Adds one second rather than setting now + 1, so status lines stay on
				// whole-second marks.
				nextStatus += 1;
				// Level complete takes priority over game over, which takes priority over paused.
				string state = level.CompletePanel.activeSelf ? "level complete" : level.GameOverPanel.activeSelf ? "game over" : Time.timeScale == 0 ? "paused" : "playing";
				Console.WriteLine($"[{Time.time,6:F1}s] player {level.Player.transform.position} health {level.Health.fillAmount:F2} stars {level.Stars.text} enemies left {EnemyCount.Instance.Counter} {state}");
			}
			// Frame n should end at n × 20 ms. For example, after 50 frames with 980 ms elapsed,
			// the loop sleeps 20 ms. When behind, it does not sleep and catches up.
			int wait = (int)(frames * 20 - clock.ElapsedMilliseconds);
			if (wait > 0) Thread.Sleep(wait);
		}
		Console.WriteLine(Application.loadedLevelName != "" ? "Scene " + Application.loadedLevelName + " loaded: the level has ended." : "Run over.");
	}
}
