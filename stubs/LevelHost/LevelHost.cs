// Stand-in for the game's level server, levelhost.example, reached through it as the HTTP proxy:
// /levels/currentversion.php answers the version given at start, /levels/totalplayed.php?levelname=X
// counts a play of X and answers the new count; anything else is 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class LevelHostServer
{
	readonly TcpListener listener;
	readonly string version;
	readonly Dictionary<string, int> played = new Dictionary<string, int>();

	LevelHostServer(int port, string version)
	{
		this.version = version;
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	// Listens on 127.0.0.1 (port 0 picks a free one) and serves on background threads.
	public static LevelHostServer Start(int port, string version)
	{
		LevelHostServer s = new LevelHostServer(port, version);
		s.listener.Start();
		new Thread(s.Accept) { IsBackground = true }.Start();
		return s;
	}

	public void Stop() { listener.Stop(); }

	// A failed connection, or the listener stopping, ends only its own thread.
	void Accept()
	{
		try { while (true) { TcpClient c = listener.AcceptTcpClient(); new Thread(() => { try { Serve(c); } catch (Exception) { } }) { IsBackground = true }.Start(); } }
		catch (Exception) { }
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			Uri uri = request.Length > 1 ? new Uri(new Uri("http://levelhost.example"), request[1]) : null;
			string body = null;
			if (uri != null && uri.Host == "levelhost.example" && uri.AbsolutePath == "/levels/currentversion.php")
				body = version;
			else if (uri != null && uri.Host == "levelhost.example" && uri.AbsolutePath == "/levels/totalplayed.php")
			{
				string name = HttpUtility.ParseQueryString(uri.Query)["levelname"] ?? "";
				lock (played) body = (played[name] = (played.TryGetValue(name, out int n) ? n : 0) + 1).ToString();
			}
			byte[] data = Encoding.UTF8.GetBytes(body ?? "Not Found");
			string head = "HTTP/1.1 " + (body != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(data);
		}
	}
}

static class Program
{
	// Arguments: port (default 8099) and the current version to answer (default 21).
	public static void Main(string[] args)
	{
		LevelHostServer server = LevelHostServer.Start(args.Length > 0 ? int.Parse(args[0]) : 8099, args.Length > 1 ? args[1] : "21");
		Console.WriteLine("Level host listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
