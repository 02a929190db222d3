/*
 * Resets the engine and the static user flags, loads "Loading", and sets ThinkGear.port to the
 * listener's port before the first frame so the program connects there. Readings go out as
 * \r-ended JSON lines, and each send polls headsetData until the reading appears. Tests must run
 * one at a time because this state is static, hence the assembly attribute.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the host does ("Loading", then a level), runs its frames, gives it input,
// and plays a headset behind a ThinkGear Connector on a TcpListener of the test's own.
public sealed class Game : IDisposable
{
	/// <summary>
	/// Port 0 asks the system for a free port, read back from LocalEndpoint after Start.
	/// </summary>
	TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	TcpClient connector;
	public string config;

	public Game(string level = null, bool headset = true)
	{
		Engine.Reset();
		UserStatus.isHelpEnabled = UserStatus.hasBannerDisplayed = UserStatus.isMenuDisplayed = UserStatus.isMouseIdle = UserStatus.isAdvancedModeEnabled = false;
		Localizer.ResetLanguage();
		Levels.Register();
		Engine.LoadLevel("Loading");
		listener.Start();
		ThinkGear.port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// Stopping before the first frame leaves nothing listening when the program tries to
		// connect.
		if (!headset) listener.Stop();
		Engine.Frame();
		if (headset)
		{
			connector = listener.AcceptTcpClient();
			var buffer = new byte[256];
			// The first bytes the program sends, its configuration request, which HeadsetTests
			// checks.
			config = Encoding.ASCII.GetString(buffer, 0, connector.GetStream().Read(buffer, 0, buffer.Length));
		}
		if (level == null) return;
		Application.LoadLevel(level);
		Engine.Frame();
		Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }
	public DataController ThinkGear { get { return Get<DataController>("ThinkGear"); } }
	public string[] Texts { get { return Engine.drawn.Select(d => d.text).ToArray(); } }
	public Drawn[] Drawn(string text) { return Engine.drawn.Where(d => d.text == text).ToArray(); }

	public void Run(float seconds)
	{
		// The 1e-4 margin keeps float rounding in Time.time from adding a frame past the end.
		for (float end = Time.time + seconds; Time.time < end - 1e-4f; ) Engine.Frame();
	}

	public void Click(float x, float y) { Engine.Click(x, y); Engine.Frame(); }
	public void Press(string text) { Engine.Press(text); Engine.Frame(); }
	public void Key(string name) { Engine.Key(name); Engine.Frame(); }
	public void Drag(float value) { Engine.Drag(value); Engine.Frame(); }

	// Sends a reading in the Connector's format and waits until DataController has read it.
	public void Reading(int poorSignal, int attention, int meditation, params int[] bands)
	{
		// bands must hold eight powers in the order named; the wait below checks only highGamma,
		// the last.
		string power = bands.Length == 0 ? "" : ",\"eegPower\":{" + string.Join(",", new[] { "delta", "theta", "lowAlpha", "highAlpha", "lowBeta", "highBeta", "lowGamma", "highGamma" }.Select((b, i) => "\"" + b + "\":" + bands[i])) + "}";
		Send("{\"eSense\":{\"attention\":" + attention + ",\"meditation\":" + meditation + "}" + power + ",\"poorSignalLevel\":" + poorSignal + "}",
			d => d.poorSignalValue == poorSignal && d.attention == attention && d.meditation == meditation && (bands.Length == 0 || d.highGamma == bands[7]));
	}

	public void Raw(int value) { Send("{\"rawEeg\":" + value + "}", d => d.raw == value); }

	public void Send(string line, Func<HeadsetData, bool> read)
	{
		byte[] data = Encoding.UTF8.GetBytes(line + "\r");
		connector.GetStream().Write(data, 0, data.Length);
		// Gives up after 2000 polls of at least 1 ms and returns without failing, leaving a lost
		// reading to the caller's assertions.
		for (int i = 0; i < 2000 && !read(ThinkGear.headsetData); i++) Thread.Sleep(1);
	}

	// The Connector closes the connection; the main thread hears of it in the next frames.
	public void Unplug()
	{
		connector.Close();
		// Frames keep running meanwhile; after 2000 tries it returns even if the headset still
		// counts as initialized.
		for (int i = 0; i < 2000 && ThinkGear.IsHeadsetInitialized; i++) { Thread.Sleep(1); Engine.Frame(); }
	}

	public void Dispose()
	{
		connector?.Close();
		listener.Stop();
	}
}
