// Stands in for the game server: registration, scores, resource download, the publisher's site list and click report, and save data sent to support.
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace server
{
	/// <summary>
	/// Listens on GAME_SERVER_URL (default http://localhost:8080/, loopback only) and answers each
	/// call from its request. Saves and clicks go under GAME_SERVER_DATA (default ./server-data);
	/// downloads come from GAME_SERVER_FILES (default ./data).
	/// </summary>
	public static class Program
	{
		private static string store_;
		private static string files_;

		public static int Main(string[] args)
		{
			string url = Env("GAME_SERVER_URL", "http://localhost:8080/");
			url = url.EndsWith("/") ? url : url + "/";
			Uri root = new Uri(url);
			if (!root.IsLoopback)
			{
				Console.Error.WriteLine("loopback only: " + url);
				return 1;
			}
			store_ = Env("GAME_SERVER_DATA", "server-data");
			files_ = Env("GAME_SERVER_FILES", "data");
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Console.WriteLine("game server stand-in on " + url + ", data in " + Path.GetFullPath(store_));
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				HttpListenerRequest req = ctx.Request;
				MemoryStream body = new MemoryStream();
				req.InputStream.CopyTo(body);
				byte[] reply;
				try
				{
					reply = Answer(req.Url.AbsolutePath.Substring(root.AbsolutePath.Length), req, body.ToArray());
					ctx.Response.StatusCode = reply == null ? 404 : 200;
				}
				catch (Exception e)
				{
					reply = Encoding.UTF8.GetBytes(e.Message);
					ctx.Response.StatusCode = 400;
				}
				Console.WriteLine(req.HttpMethod + " " + req.RawUrl + " (" + body.Length + " bytes) -> " + ctx.Response.StatusCode + " " + (reply == null ? "" : reply.Length < 200 ? Encoding.UTF8.GetString(reply).Replace("\n", "\\n") : reply.Length + " bytes"));
				if (reply != null)
				{
					ctx.Response.OutputStream.Write(reply, 0, reply.Length);
				}
				ctx.Response.Close();
			}
		}

		/// <summary>The reply to one call, or null when there is nothing under the name asked for.</summary>
		private static byte[] Answer(string route, HttpListenerRequest req, byte[] body)
		{
			NameValueCollection q = req.QueryString;
			switch (route)
			{
			case "regist":
				// The second line is the version the client sent.
				return Text("OK\n" + int.Parse(q["ver"]) + "\n");
			case "score":
				// One score per asked id, kept in score<id>.txt; 0 when there is none.
				string[] scores = q["ids"].Split(',').Select(id => Path.Combine(store_, "score" + int.Parse(id) + ".txt"))
					.Select(f => File.Exists(f) ? long.Parse(File.ReadAllText(f).Trim()).ToString() : "0").ToArray();
				return Text("OK\n" + string.Join(",", scores) + "\n");
			case "dl":
				// A bundled file by name; a folder (a jar kept unpacked) is zipped on the way.
				string path = Path.Combine(files_, Path.GetFileName(q["file"]));
				if (Directory.Exists(path))
				{
					MemoryStream zip = new MemoryStream();
					ZipFile.CreateFromDirectory(path, zip);
					return zip.ToArray();
				}
				return File.Exists(path) ? File.ReadAllBytes(path) : null;
			case "selfsite":
				// One entry id~flag~url; flag 1 makes the url the site button's link. The url points
				// back at this server as the client reached it.
				int pid = int.Parse(q["pid"]);
				return Text(pid + "~1~" + new Uri(req.Url, "site?pid=" + pid + "&channel=" + Uri.EscapeDataString(q["channel"] ?? "")));
			case "site":
				return Text("site of game " + int.Parse(q["pid"]) + "\n");
			case "siteclick":
				// One line per report in clicks.txt.
				Directory.CreateDirectory(store_);
				File.AppendAllText(Path.Combine(store_, "clicks.txt"), DateTime.Now.ToString("s") + " " + req.Url.Query + "\n");
				return Text("OK\n");
			case "sp":
				if (q["load"] != null)
				{
					return LoadSave(Path.GetFileNameWithoutExtension(q["load"]));
				}
				// One chunk per post: saves/<date>/<file>.<index>. The info chunk is the text, the
				// save chunks are the save in order.
				string dir = Path.Combine(store_, "saves", Path.GetFileName(q["date"].Trim('(', ')')));
				Directory.CreateDirectory(dir);
				File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(q["file"]) + "." + int.Parse(q["index"])), body);
				return Text("OK\n");
			}
			return null;
		}

		/// <summary>The chunks of key joined, from the newest upload that has them.</summary>
		private static byte[] LoadSave(string key)
		{
			string saves = Path.Combine(store_, "saves");
			string dir = !Directory.Exists(saves) ? null : Directory.GetDirectories(saves)
				.Where(d => File.Exists(Path.Combine(d, key + ".0"))).OrderBy(d => d, StringComparer.Ordinal).LastOrDefault();
			if (dir == null)
			{
				return null;
			}
			MemoryStream save = new MemoryStream();
			for (int i = 0; File.Exists(Path.Combine(dir, key + "." + i)); i++)
			{
				save.Write(File.ReadAllBytes(Path.Combine(dir, key + "." + i)));
			}
			return save.ToArray();
		}

		private static byte[] Text(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}

		private static string Env(string name, string def)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? def : v;
		}
	}
}
