// Stand-in for the game's web server: it answers what the game sends through WWW_PROXY, whatever the host
// in the address. Its fixed data (promotions, messages, challenges) is GameServerData.json; the league
// totals and the wallets live in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
    static readonly string[] Teams = { "TeamChennai", "TeamMumbai", "TeamBangalore", "TeamDelhi", "TeamKolkata", "TeamPunjab", "TeamRajasthan", "TeamHyderabad" };
    static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAABCAYAAAD5PA/NAAAAC0lEQVR4nGNgQAMAABEAAe4mBk8AAAAASUVORK5CYII=");

    public static void Main(string[] args)
    {
        Build(args).Run();
    }

    public static WebApplication Build(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        WebApplication app = builder.Build();
        JsonNode data;
        using (Stream stream = typeof(GameServer).Assembly.GetManifestResourceStream("GameServerData.json"))
        {
            data = JsonNode.Parse(stream);
        }
        var totals = Teams.Concat(Teams.Select(t => "Todays" + t)).ToDictionary(t => t, t => 0);
        var wallets = new Dictionary<string, int>();

        app.MapGet("/games/internetconnection/index.html", () => "Internet Available");
        app.MapGet("/images/{image}.png", (string image) => Results.Bytes(BlankPng, "image/png"));
        app.MapGet("/GenericWebApi/api/v1/{method}", (string method, HttpRequest request) =>
        {
            // Parameters[i]=@Name~~value, as the game sends them.
            Dictionary<string, string> p = request.Query.Where(q => q.Key.StartsWith("Parameters"))
                .Select(q => q.Value.ToString().Split("~~", 2)).Where(v => v.Length == 2).ToDictionary(v => v[0].TrimStart('@'), v => v[1]);
            lock (wallets)
            {
                switch (method)
                {
                    case "GetCrossPromotionData":
                        return Json(new[] { new { Version = 2, Json = new JsonObject { ["Id"] = data["Promotions"].DeepClone() }.ToJsonString() } });
                    case "GetMessages":
                        return Json(data["Messages"]);
                    case "GetDailyAchievements":
                        JsonArray challenges = data["Challenges"].DeepClone().AsArray();
                        for (int i = 0; i < challenges.Count; i++)
                        {
                            challenges[i]["DateOfAchievement"] = DateTime.Today.AddDays(i).ToString("yyyy-MM-dd");
                        }
                        return Json(challenges);
                    case "PostTargetsData":
                        if (!totals.ContainsKey(p.GetValueOrDefault("Team", "")) || !int.TryParse(p.GetValueOrDefault("Runs"), out int runs))
                        {
                            return Results.BadRequest();
                        }
                        totals[p["Team"]] += runs;
                        totals["Todays" + p["Team"]] += runs;
                        return Json(totals);
                    case "GetGlobalTotals":
                        return Json(totals);
                    case "SetPointsEarned":
                        if (!p.ContainsKey("Id") || !int.TryParse(p.GetValueOrDefault("Points"), out int points))
                        {
                            return Results.BadRequest();
                        }
                        wallets[p["Id"]] = wallets.GetValueOrDefault(p["Id"]) + points;
                        return Json(new { Points = wallets[p["Id"]] });
                    case "GetWalletDetails":
                        return Json(new { Points = wallets.GetValueOrDefault(p.GetValueOrDefault("Id", "")) });
                    default:
                        return Results.NotFound();
                }
            }
        });
        return app;
    }

    static IResult Json(object answer)
    {
        return Results.Text(JsonSerializer.Serialize(answer), "application/json");
    }
}
