// Stand-in for the cross-promotion server: a POST answers catalogue.json less the asking app, a GET
// a file.
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class PromoServer
{
	public readonly string Url;
	private readonly HttpListener _listener = new HttpListener();

	public PromoServer(string folder, int port)
	{
		Url = "http://127.0.0.1:" + port + "/";
		_listener.Prefixes.Add(Url);
		_listener.Start();
		new Thread(() => Serve(folder)) { IsBackground = true }.Start();
	}

	public void Stop() => _listener.Close();

	private void Serve(string folder)
	{
		try
		{
			while (true)
			{
				var context = _listener.GetContext();
				var file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
				if (context.Request.HttpMethod == "POST")
					context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Answer(folder, new StreamReader(context.Request.InputStream).ReadToEnd())));
				else if (File.Exists(file))
					context.Response.OutputStream.Write(File.ReadAllBytes(file));
				else
					context.Response.StatusCode = 404;
				context.Response.Close();
			}
		}
		catch (HttpListenerException)
		{
			// Stopped.
		}
	}

	private string Answer(string folder, string form)
	{
		var answer = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "catalogue.json")));
		var games = answer["ads"] as JsonArray ?? new JsonArray();
		var appid = HttpUtility.ParseQueryString(form)["appid"];
		foreach (var game in games.ToArray())
		{
			if ((string)game["appid"] == appid)
				games.Remove(game);
			else
				game["image"] = Url + game["image"];
		}
		return answer.ToJsonString();
	}
}
