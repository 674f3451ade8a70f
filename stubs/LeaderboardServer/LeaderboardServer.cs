// Stand-in for the game's leaderboard server: not the real one, a plain in-memory store that
// answers the two calls MainMenu makes, on http://127.0.0.1:5080 unless --urls gives another.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

public static class LeaderboardServer
{
	private record Entry(string Game, string Udid, string Name, long Score, string Level);

	public static void Main(string[] args)
	{
		Build(args).Run();
	}

	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.WebHost.UseSetting("urls", builder.Configuration["urls"] ?? "http://127.0.0.1:5080");
		WebApplication app = builder.Build();
		List<Entry> entries = new List<Entry>();
		// .../savedata/{game}/{udid}/{escaped Base64 name}/{score}/{level}/{any}/{any}
		app.MapGet("/leaderboardudid/savedata/{game}/{udid}/{**rest}", (string game, string udid, HttpContext context) =>
		{
			// The raw target keeps the name's escapes, which Kestrel decodes in a proxy's absolute-form path.
			string target = context.Features.Get<IHttpRequestFeature>().RawTarget;
			string[] tail = target.Substring(target.IndexOf("/savedata/")).Split('/').Skip(4).ToArray();
			string name = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(tail[0])));
			lock (entries)
			{
				entries.RemoveAll(e => e.Game == game && e.Udid == udid);
				entries.Add(new Entry(game, udid, name, long.Parse(tail[1]), tail[2]));
			}
			return "ok";
		});
		app.MapGet("/leaderboardudid/index/{game}/{udid}/{any}/{from:int}/{count:int}", (string game, string udid, int from, int count) =>
		{
			List<Entry> ranked;
			lock (entries)
			{
				ranked = entries.Where(e => e.Game == game).OrderByDescending(e => e.Score).ToList();
			}
			int mine = ranked.FindIndex(e => e.Udid == udid);
			int first = from == -1 ? mine - count : from - 1;
			int last = from == -1 ? (mine < 0 ? -1 : mine + count) : from - 2 + count;
			XElement result = new XElement("result");
			for (int i = Math.Max(first, 0); i <= last && i < ranked.Count; i++)
			{
				result.Add(new XElement("id", new XElement("rank", i + 1), new XElement("username", ranked[i].Name), new XElement("score", ranked[i].Score), new XElement("level", ranked[i].Level)));
			}
			return Results.Text(new XElement("root", result).ToString(SaveOptions.DisableFormatting), "text/xml");
		});
		return app;
	}
}
