// Stand-in for the studio's ad server: a loopback HTTP server that answers the RouterAds routes from AdServerData.json.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Rooster;

/// <summary>
/// Start gives the url for HTTPClientMain.url. Games, config and game info come from the data file,
/// where "{base}" stands for the server's own address; image urls under /img/ get a blank PNG.
/// Every log request is printed.
/// </summary>
public static class AdServer
{
	static HttpListener listener;
	static JsonObject data;
	static readonly byte[] blankPng = MakePng (8, 8);

	public static string Url { get; private set; }

	public static string Start ()
	{
		if (listener != null) {
			return Url;
		}
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		string baseUrl = "http://127.0.0.1:" + port;
		JsonDocumentOptions comments = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
		data = JsonNode.Parse (File.ReadAllText (DataPath ()).Replace ("{base}", baseUrl), null, comments).AsObject ();
		listener = new HttpListener ();
		listener.Prefixes.Add (baseUrl + "/");
		listener.Start ();
		new Thread (Serve) { IsBackground = true }.Start (listener);
		// The client appends each route to this url as it is.
		Url = RouterAds.GET_ALL_ADS.StartsWith ("/") ? baseUrl : baseUrl + "/";
		Console.WriteLine ("[ad server] listening on " + baseUrl);
		return Url;
	}

	public static void Stop ()
	{
		if (listener == null) {
			return;
		}
		listener.Close ();
		listener = null;
	}

	static string DataPath ()
	{
		string path = Path.Combine (AppContext.BaseDirectory, "AdServerData.json");
		return File.Exists (path) ? path : Path.Combine (AppContext.BaseDirectory, "stubs", "Services", "AdServerData.json");
	}

	static void Serve (object state)
	{
		HttpListener server = (HttpListener)state;
		while (server.IsListening) {
			HttpListenerContext context;
			try {
				context = server.GetContext ();
			} catch (Exception) {
				return;
			}
			try {
				Answer (context);
			} catch (Exception e) {
				Console.WriteLine ("[ad server] " + e.Message);
			}
			context.Response.Close ();
		}
	}

	static void Answer (HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string query = context.Request.Url.Query;
		if (context.Request.HasEntityBody) {
			using (StreamReader reader = new StreamReader (context.Request.InputStream)) {
				string form = reader.ReadToEnd ();
				query += (query.Length == 0 ? "?" : "&") + form;
			}
		}
		byte[] body = new byte[0];
		if (path.StartsWith ("/img/")) {
			context.Response.ContentType = "image/png";
			body = blankPng;
		} else if (Is (path, RouterAds.GET_GAME_INFO)) {
			body = Reply (data["gameInfo"]);
		} else if (Is (path, RouterAds.GET_ACTIVE_GAME)) {
			body = Reply (data["adConfig"]);
		} else if (Is (path, RouterAds.GET_ALL_ADS) || Is (path, RouterAds.GET_MOREGAMES)) {
			body = Reply (data["games"]);
		} else if (Is (path, RouterAds.AD_GAME_LOGS)) {
			Console.WriteLine ("[ad server] log " + query);
			body = Reply (null);
		}
		context.Response.OutputStream.Write (body, 0, body.Length);
	}

	static bool Is (string path, string route)
	{
		return path == "/" + route.Split ('?')[0].TrimStart ('/');
	}

	static byte[] Reply (JsonNode payload)
	{
		JsonObject reply = new JsonObject ();
		reply["status"] = true;
		reply["data"] = payload == null ? null : payload.DeepClone ();
		return Encoding.UTF8.GetBytes (reply.ToJsonString ());
	}

	/// <summary>
	/// A white RGBA image of the given size: signature, header, compressed rows, end.
	/// </summary>
	static byte[] MakePng (int width, int height)
	{
		MemoryStream rows = new MemoryStream ();
		using (ZLibStream zip = new ZLibStream (rows, CompressionLevel.Optimal, true)) {
			byte[] row = new byte[1 + width * 4];
			for (int i = 1; i < row.Length; i++) {
				row[i] = 255;
			}
			for (int y = 0; y < height; y++) {
				zip.Write (row, 0, row.Length);
			}
		}
		MemoryStream png = new MemoryStream ();
		png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		byte[] header = new byte[13];
		BigEndian (header, 0, (uint)width);
		BigEndian (header, 4, (uint)height);
		header[8] = 8;
		header[9] = 6;
		Chunk (png, "IHDR", header);
		Chunk (png, "IDAT", rows.ToArray ());
		Chunk (png, "IEND", new byte[0]);
		return png.ToArray ();
	}

	static void Chunk (MemoryStream png, string type, byte[] content)
	{
		byte[] chunk = new byte[12 + content.Length];
		BigEndian (chunk, 0, (uint)content.Length);
		Encoding.ASCII.GetBytes (type, 0, 4, chunk, 4);
		Array.Copy (content, 0, chunk, 8, content.Length);
		uint crc = 0xFFFFFFFF;
		for (int i = 4; i < 8 + content.Length; i++) {
			crc ^= chunk[i];
			for (int bit = 0; bit < 8; bit++) {
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
		}
		BigEndian (chunk, 8 + content.Length, ~crc);
		png.Write (chunk, 0, chunk.Length);
	}

	static void BigEndian (byte[] buffer, int at, uint value)
	{
		buffer[at] = (byte)(value >> 24);
		buffer[at + 1] = (byte)(value >> 16);
		buffer[at + 2] = (byte)(value >> 8);
		buffer[at + 3] = (byte)value;
	}
}
