/*
 * Gives each test a fresh temporary save folder and reset static game state, then runs host
 * commands while capturing their console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host on a fresh save folder and runs typed commands, returning what they print.
/// </summary>
public static class Scene
{
	public static void start(Action<Saves> prepare = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
		// Static fields survive between tests, so each is reset before the host starts.
		Saves.curSaves = null;
		Level.isChallenge = false;
		Level.levelIndex = 0;
		Utilites.showUpgradeMenu = false;
		Achivements.readBreafing = false;
		IAPManagerAndroid.instance.testAnswersPaid = false;
		if (prepare != null)
		{
			Saves.load();
			prepare(Saves.curSaves);
			Saves.save();
			// The cached save is cleared again so start sees the same state as without prepare.
			Saves.curSaves = null;
		}
		Engine.reset();
		run(() => Host.start());
	}

	public static string run(params string[] lines)
	{
		return run(() => { foreach (string l in lines) Host.command(l); });
	}

	static string run(Action a)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		// Finally restores the console even if a command throws.
		try { a(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}
}
