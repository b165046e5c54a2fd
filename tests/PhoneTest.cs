using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new install would: an empty PlayerPrefs file, no objects and no statics left
/// from an earlier test, billing unpaid, and what the stand-ins print captured.
/// </summary>
public abstract class PhoneTest : IDisposable
{
	private readonly StringWriter m_printed = new StringWriter();
	private readonly StringWriter m_errors = new StringWriter();
	private readonly TextWriter m_console = Console.Out;
	private readonly TextWriter m_consoleErrors = Console.Error;

	protected PhoneTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
		EngineHost.ReloadPrefs();
		BillingService.AnswersPaid = false;
		((System.Collections.Generic.HashSet<string>)typeof(BillingService).GetField("s_owned", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Console.SetOut(m_printed);
		Console.SetError(m_errors);
		Restart();
	}

	protected string Printed { get { return m_printed.ToString(); } }

	/// <summary>
	/// Ends the process's objects and statics, as quitting the app does; PlayerPrefs keeps its file.
	/// </summary>
	protected static void Restart()
	{
		EngineHost.Clear();
		Time.timeScale = 1f;
		typeof(OTCore).GetField("m_isCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		EngineHost.ReloadPrefs();
	}

	/// <summary>
	/// A script exception, which the engine prints and plays on past, fails the test.
	/// </summary>
	public void Dispose()
	{
		Console.SetOut(m_console);
		Console.SetError(m_consoleErrors);
		Assert.DoesNotContain("[exception]", m_errors.ToString());
	}
}
