// Stand-in for the version web service that VersionCheck asks: a loopback HTTP server, reached as the http_proxy, answering getVersion requests with the version it was started with.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class VersionService : IDisposable {
	readonly TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
	readonly byte[] versionBody;

	public int Port { get; }

	public string ProxyUrl {
		get { return "http://127.0.0.1:" + Port; }
	}

	VersionService (string version, string description, string url) {
		// The body form VersionCheck.WaitForRequest parses once it drops the outer brackets.
		versionBody = Encoding.UTF8.GetBytes (JsonSerializer.Serialize (new[] { new { Version = version, Description = description, URL = url } }));
		listener.Start ();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run (AcceptLoop);
	}

	public static VersionService Start (string version, string description, string url) {
		return new VersionService (version, description, url);
	}

	async Task AcceptLoop () {
		while (true) {
			TcpClient client;
			try {
				client = await listener.AcceptTcpClientAsync ();
			} catch (Exception) {
				return; // stopped by Dispose
			}
			_ = Task.Run (() => Answer (client));
		}
	}

	// One request a connection. Through a proxy the request line holds the absolute URI.
	void Answer (TcpClient client) {
		using (client) {
			NetworkStream stream = client.GetStream ();
			StreamReader reader = new StreamReader (stream, Encoding.ASCII);
			string[] requestLine = (reader.ReadLine () ?? "").Split (' ');
			while (!string.IsNullOrEmpty (reader.ReadLine ())) {
			}
			bool found = requestLine.Length > 1 && requestLine [0] == "GET" && requestLine [1].Contains ("getVersion");
			byte[] body = found ? versionBody : Encoding.ASCII.GetBytes ("Not Found");
			string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\n"
				+ "Content-Type: " + (found ? "application/json; charset=utf-8" : "text/plain") + "\r\n"
				+ "Content-Length: " + body.Length + "\r\n"
				+ "Connection: close\r\n\r\n";
			stream.Write (Encoding.ASCII.GetBytes (head));
			stream.Write (body);
		}
	}

	public void Dispose () {
		listener.Stop ();
	}
}
