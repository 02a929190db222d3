/*
 * Keeps one HeadsetData snapshot that other scripts read through the Is* properties.
 * OnRequestConnect either starts a once-per-second demo generator on the main thread, or opens a
 * TCP socket, sends a JSON config request and starts a background thread that parses each line
 * into headsetData. When that thread's stream ends or throws an IOException, it sets
 * connectionEnded. The next Update on the main thread then clears the connection flag, resets the
 * data and broadcasts OnHeadsetDisconnected.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

[System.Serializable]
public enum DisplayType { Toshiba, Other }

[System.Serializable]
public enum State {
	Disconnected, Scanning, Connected,
	DisconnectRequested, ReconnectCountdown, Reconnecting
}

[System.Serializable]
public class HeadsetData
{
	/// <summary>
	/// IsOffHead treats 200 or more as no contact, so a fresh HeadsetData, including the one Update
	/// makes on disconnect, reads as off-head until a reading arrives.
	/// </summary>
	public int poorSignalValue = 200;
	public int attention;
	public int meditation;
	public int raw;
	public float delta, theta, lowAlpha, highAlpha, lowBeta, highBeta, lowGamma, highGamma;
}

// Reads the headset through the ThinkGear Connector (JSON lines over TCP), or makes demo readings.
[System.Serializable]
public class DataController : MonoBehaviour
{
	public string host = "127.0.0.1";
	public int port = 13854;
	public HeadsetData headsetData = new HeadsetData();

	/// <summary>
	/// The order must match SetBandPowers' indexes 0 to 7, because ReadLine and MakeDemoReading
	/// both fill their arrays in this order.
	/// </summary>
	static string[] bands = { "delta", "theta", "lowAlpha", "highAlpha", "lowBeta", "highBeta", "lowGamma", "highGamma" };

	bool connected;
	bool demo;
	/// <summary>
	/// Written by the reader thread and read by Update on the main thread, so it is volatile to
	/// make the change visible there.
	/// </summary>
	volatile bool connectionEnded;
	TcpClient client;
	System.Random random = new System.Random();

	public bool IsHeadsetInitialized { get { return connected; } }
	/// <summary>
	/// Also true before any connection has been made.
	/// </summary>
	public bool IsOffHead { get { return !connected || headsetData.poorSignalValue >= 200; } }
	public bool IsDemo { get { return demo; } }
	/// <summary>
	/// Attention and meditation both at 0 count as not ready, even with a good signal.
	/// </summary>
	public bool IsESenseReady { get { return !IsOffHead && (headsetData.attention > 0 || headsetData.meditation > 0); } }

	public void OnRequestConnect(bool demo)
	{
		this.demo = demo;
		if(demo)
		{
			InvokeRepeating("MakeDemoReading", 0, 1);
		}
		else
		{
			// If the socket cannot connect, the method returns without setting connected or
			// broadcasting anything.
			try { client = new TcpClient(host, port); }
			catch(SocketException) { return; }
			// Asks the Connector to include raw samples and to send JSON, which is the format
			// ReadLine parses.
			var config = Encoding.ASCII.GetBytes("{\"enableRawOutput\": true, \"format\": \"Json\"}");
			client.GetStream().Write(config, 0, config.Length);
			var reader = new Thread(ReadConnector);
			// A background thread does not keep the process alive when the app quits.
			reader.IsBackground = true;
			reader.Start();
		}
		connected = true;
		GameHelper.SendMessageToAll("OnHeadsetConnected", null, SendMessageOptions.DontRequireReceiver);
	}

	public void Update()
	{
		if(!connectionEnded) return;
		// Cleared first so each ended connection is handled only once.
		connectionEnded = false;
		connected = false;
		headsetData = new HeadsetData();
		GameHelper.SendMessageToAll("OnHeadsetDisconnected", null, SendMessageOptions.DontRequireReceiver);
	}

	// Background thread: each line that the Connector ends with \r is one JSON reading.
	void ReadConnector()
	{
		var line = new StringBuilder();
		try
		{
			var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
			for(int c = reader.Read(); c != -1; c = reader.Read())
			{
				// Both \r and \n end a line, and the empty line between a \r\n pair is skipped by
				// the length check below.
				if(c != '\r' && c != '\n') { line.Append((char)c); continue; }
				if(line.Length > 0) ReadLine(line.ToString());
				line.Length = 0;
			}
		}
		catch(IOException) { }
		client.Close();
		connectionEnded = true;
	}

	void ReadLine(string line)
	{
		JsonElement reading, value;
		// Lines that are not valid JSON are dropped.
		try { reading = JsonDocument.Parse(line).RootElement; }
		catch(JsonException) { return; }

		if(reading.TryGetProperty("poorSignalLevel", out value)) headsetData.poorSignalValue = value.GetInt32();
		if(reading.TryGetProperty("rawEeg", out value)) headsetData.raw = value.GetInt32();
		if(reading.TryGetProperty("eSense", out value))
		{
			headsetData.attention = value.GetProperty("attention").GetInt32();
			headsetData.meditation = value.GetProperty("meditation").GetInt32();
		}
		if(reading.TryGetProperty("eegPower", out value))
		{
			var powers = new float[bands.Length];
			for(var i=0; i<bands.Length; i++) powers[i] = value.GetProperty(bands[i]).GetSingle();
			SetBandPowers(powers);
		}
	}

	// Demo mode: readings of a good signal that wander within the headset's ranges.
	void MakeDemoReading()
	{
		headsetData.poorSignalValue = 0;
		// random.Next excludes its upper bound, so each step is -15 to 15. For example, 50 plus a
		// draw of 15 gives 65, and the clamp to 1..100 keeps IsESenseReady true.
		headsetData.attention = Mathf.Clamp(headsetData.attention + random.Next(-15, 16), 1, 100);
		headsetData.meditation = Mathf.Clamp(headsetData.meditation + random.Next(-15, 16), 1, 100);
		headsetData.raw = random.Next(-300, 301);
		var powers = new float[bands.Length];
		// Band i centres on 10^(6-0.4i) with ±0.5 decade of jitter. Delta sits near 10^6, and
		// highGamma (i=7) sits near 10^3.2, about 1585.
		for(var i=0; i<bands.Length; i++) powers[i] = (float)System.Math.Pow(10, 6 - i*0.4 + random.NextDouble() - 0.5);
		SetBandPowers(powers);
	}

	void SetBandPowers(float[] p)
	{
		headsetData.delta = p[0]; headsetData.theta = p[1]; headsetData.lowAlpha = p[2]; headsetData.highAlpha = p[3];
		headsetData.lowBeta = p[4]; headsetData.highBeta = p[5]; headsetData.lowGamma = p[6]; headsetData.highGamma = p[7];
	}
}
