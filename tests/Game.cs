using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh install for each test: a new data folder, the game's static state as a new process has
/// it, and the first start through the host's scenes.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "messy-room-test-" + Guid.NewGuid().ToString("N"));

	protected Game()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataDir);
		Engine.Echo = false;
		ResetStatics();
	}

	static Dictionary<FieldInfo, object> initial;

	/// <summary>
	/// Every static field of the game back to what a new process has: the values taken before any
	/// test ran, lists and arrays copied, and the database opened again in the current data folder.
	/// </summary>
	protected static void ResetStatics()
	{
		initial ??= typeof(Common).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var (f, v) in initial)
			f.SetValue(null, v is DataService ? new DataService("i.db") : v is IList list && v.GetType().IsGenericType
				? Activator.CreateInstance(v.GetType(), list) : v is Array a ? a.Clone() : v);
	}

	/// <summary>A start of the game as the host makes it, from the first scene.</summary>
	protected void Start()
	{
		Player.Start();
		Assert.Equal("TitleScene", Engine.CurrentScene);
	}

	/// <summary>A second start of the game on the same data, as a new process would make it.</summary>
	protected void Restart()
	{
		Engine.Reset();
		ResetStatics();
		Start();
	}

	/// <summary>
	/// The coin spots' rows as PlayScene's tutorial writes them (ControlPickMoneyDaily.LanDauVaoChoi):
	/// a player past the tutorial has them, and a test that skips it writes them.
	/// </summary>
	protected static void CoinRows()
	{
		for (int i = 1; i <= 5; i++) Common.ds.CreateCoin(i, DateTime.Now.ToString("MM/dd/yyyy H:mm:ss"), 0);
	}

	protected static T Find<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
	protected static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	protected static string Text(string name) => Obj(name).GetComponent<TextMesh>().text;

	protected void Tap(string name) => Assert.True(Player.Tap(name), name + " cannot be tapped in " + Engine.CurrentScene);

	protected void NoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));

	/// <summary>A device that reads dates day first (dd/MM/yyyy), for the rest of the test.</summary>
	protected static void DayFirst()
	{
		var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
		CultureInfo.CurrentCulture = culture;
	}

	static readonly IWebProxy network = WebRequest.DefaultWebProxy;
	TcpListener silent;

	/// <summary>A slow network for the rest of the test: every web request goes to a local proxy that takes it and never answers.</summary>
	protected void SlowNetwork()
	{
		silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port);
	}

	/// <summary>Runs what the player does and checks that it did not wait for the network (a web request waits 100 s).</summary>
	protected static void Soon(Action action)
	{
		var clock = Stopwatch.StartNew();
		action();
		Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "the screen waited " + clock.Elapsed + " for the network");
	}

	public void Dispose()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		silent?.Stop();
		WebRequest.DefaultWebProxy = network;
		Engine.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}
