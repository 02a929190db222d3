// A stand-in for a MindWave headset behind NeuroSky's ThinkGear Connector; not NeuroSky's code.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
	static int Main(string[] args)
	{
		string readings = null;
		int port = 13854;
		double interval = 1;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--port" && i + 1 < args.Length)
				port = int.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--interval" && i + 1 < args.Length)
				interval = double.Parse(args[++i], CultureInfo.InvariantCulture);
			else
				readings = args[i];
		}
		if (readings == null)
		{
			Console.WriteLine("usage: dotnet run --project stubs/ThinkGearConnector -- READINGS [--port N] [--interval S]");
			return 1;
		}
		string[] lines = File.ReadAllLines(readings);

		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port);
		using (TcpClient client = listener.AcceptTcpClient())
		using (NetworkStream stream = client.GetStream())
		{
			listener.Stop();
			try
			{
				byte[] buffer = new byte[1024];
				int n = stream.Read(buffer, 0, buffer.Length);
				// The request is only printed here, unlike the ThinkGear Connector, which applies
				// it to choose JSON or binary output and whether raw samples are sent.
				Console.WriteLine("client sent: " + Encoding.UTF8.GetString(buffer, 0, n).Trim());
				foreach (string line in lines)
				{
					if (line.Trim().Length == 0)
						continue;
					Thread.Sleep(TimeSpan.FromSeconds(interval));
					byte[] data = Encoding.UTF8.GetBytes(line + "\r");
					stream.Write(data, 0, data.Length);
					stream.Flush();
				}
			}
			catch (IOException)
			{
				return 0;
			}
		}
		Console.WriteLine("end of readings, closed");
		return 0;
	}
}
