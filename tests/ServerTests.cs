/*
 * Queries the local server straight over WWW, then checks what the game makes of its answers:
 * messages during play, the cross promotion file and the image rotation. Ask waits for a request
 * and asserts it had no error. It returns a texture for .png addresses, or otherwise the MiniJSON
 * parse of the text, whose whole numbers come back as long. PromotionRotationTests runs offline
 * and writes its own promotion file.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MiniJSON;
using UnityEngine;
using Xunit;

// The game's server stand-in, and what comes from it: the messages and the cross promotion.
public class ServerTests : GameTest
{
    public ServerTests() : base(online: true) { }

    object Ask(string address)
    {
        // The request reaches the local server through the WWW_PROXY that GameTest's constructor
        // sets.
        var request = new WWW("http://promo-api.example" + address);
        RunUntil(() => request.isDone);
        Assert.Null(request.error);
        return address.EndsWith(".png") ? request.texture : Json.Deserialize(request.text);
    }

    [Fact]
    public void ServerAnswersEachRequestAndKeepsTotalsAndWallets()
    {
        var request = new WWW("http://promo-status.example/games/internetconnection/index.html");
        RunUntil(() => request.isDone);
        Assert.Equal("Internet Available", request.text);
        var promotions = (IDictionary)((IList)Ask("/GenericWebApi/api/v1/GetCrossPromotionData?Parameters[0]=@Version~~0"))[0];
        Assert.Equal(2L, promotions["Version"]);
        // The promotion's Json field is itself a JSON string, so it is parsed a second time to
        // reach its Id list.
        Assert.Equal(0L, ((IDictionary)((IList)((IDictionary)Json.Deserialize((string)promotions["Json"]))["Id"])[0])["Id"]);
        Assert.Equal(3L, ((IDictionary)Ask("/GenericWebApi/api/v1/GetMessages"))["SuperBallOnAds"]);
        var challenges = (IList)Ask("/GenericWebApi/api/v1/GetDailyAchievements");
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ((IDictionary)challenges[0])["DateOfAchievement"]);
        Assert.Equal(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), ((IDictionary)challenges[1])["DateOfAchievement"]);
        Assert.Equal(Enum.GetNames(typeof(AchievementKind)).Length, challenges.Count);

        Ask("/GenericWebApi/api/v1/PostTargetsData?Parameters[0]=@Team~~TeamDelhi&Parameters[1]=@Runs~~12");
        var totals = (IDictionary)Ask("/GenericWebApi/api/v1/PostTargetsData?Parameters[0]=@Team~~TeamDelhi&Parameters[1]=@Runs~~5");
        // Posted runs add up per team, 12 + 5 = 17, in both the running totals and today's totals.
        Assert.Equal(17L, totals["TeamDelhi"]);
        Assert.Equal(17L, ((IDictionary)Ask("/GenericWebApi/api/v1/GetGlobalTotals"))["TodaysTeamDelhi"]);
        Ask("/GenericWebApi/api/v1/SetPointsEarned?Parameters[0]=@Id~~ana&Parameters[1]=@Points~~50");
        // SetPointsEarned adds to an id's wallet, 50 + 30 = 80, and an unknown id reads 0.
        Assert.Equal(80L, ((IDictionary)Ask("/GenericWebApi/api/v1/SetPointsEarned?Parameters[0]=@Id~~ana&Parameters[1]=@Points~~30"))["Points"]);
        Assert.Equal(80L, ((IDictionary)Ask("/GenericWebApi/api/v1/GetWalletDetails?Parameters[0]=@Id~~ana"))["Points"]);
        Assert.Equal(0L, ((IDictionary)Ask("/GenericWebApi/api/v1/GetWalletDetails?Parameters[0]=@Id~~bob"))["Points"]);
        Assert.Equal(4, ((Texture2D)Ask("/images/2.png")).width);
    }

    [Fact]
    public void MessagesOfPlayAreTheServers()
    {
        StartMatch("UIWicket3");
        Ball(null);
        Ball(null);
        // After two of the three wickets the server's last-man message shows, and the third wicket
        // brings its end of innings message.
        Assert.Equal("Careful, last man standing!", Text("MessageText0"));
        Ball(null);
        Assert.Equal("That's the end of your innings!", Text("MessageText0"));
    }

    [Fact]
    public void WwwThatFailsLeavesTheGamesOwnMessages()
    {
        // Requests to this address fail, and Restart runs the downloads again. The log therefore
        // shows the error, and the downloader keeps its defaults: an empty game over message and 1
        // super ball per ad, against the server's 3.
        Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:9");
        Restart();
        Assert.Contains("log Error M : ", Screen);
        Assert.Equal(string.Empty, MessageDownloader.Instance.MessageOnGameOver);
        Assert.Equal(1, MessageDownloader.Instance.SuperBallOnAds);
    }

    [Fact]
    public void PromotionIsDownloadedAndShownAtEachGameOver()
    {
        // The launch has already saved the promotion file in the data folder, at version 2.
        Assert.True(File.Exists(Path.Combine(DataPath, "CrossPromotion.json")));
        Assert.Equal(2, CrossPromotionManager.GetCPVersion());
        StartMatch("UIWicket1");
        PlayToGameOver();
        Assert.Equal("http://promo-api.example/images/0.png", GameObject.Find("PromoImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play("tap PromoImage");
        Assert.Contains("open market://details?id=com.example.rajnirun", Screen);
        Assert.Contains("log Analytics: Cross Promotion Tapped : market://details?id=com.example.rajnirun", Screen);
        Play("tap UIReplay", "tap UIWicket1");
        PlayToGameOver();
        // The next game over moves to image 2 and passes over entry 1, as the rotation test below
        // also shows.
        Assert.Equal("http://promo-api.example/images/2.png", GameObject.Find("PromoImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }
}

public class PromotionRotationTests : GameTest
{
    [Fact]
    public void RotationSkipsTheGamesOwnAppAndStartsOverWithoutAnImageOffline()
    {
        var promotion = (CrossPromotionManager)UnityEngine.Object.FindObjectOfType(typeof(CrossPromotionManager));
        promotion.ShowPromoImage();
        // Offline there is no promotion data at first, so no link is set.
        Assert.Null(promotion.LinkToRedirect);
        File.WriteAllText(Path.Combine(DataPath, "CrossPromotion.json"), "{\"Id\":[" + string.Join(",", new[] { 0, 1, 2, 3 }.Select(id =>
            "{\"Id\":" + id + ",\"Sequential\":0,\"ImageUrl\":\"http://promo-api.example/images/" + id + ".png\",\"AndroidLink\":\"app" + id + "\",\"IOSLink\":\"\",\"WindowsPhoneLink\":\"\"}")) + "]}");
        string links = string.Empty;
        for (int i = 0; i < 5; i++)
        {
            promotion.ShowPromoImage();
            links += promotion.LinkToRedirect + " ";
        }
        // The file written after the first call is used by the next. Entry 1 is passed over, and
        // after entry 3 the rotation wraps to 0.
        Assert.Equal("app0 app2 app3 app0 app2 ", links);
        Run(1);
        // Offline the image never loads, so no sprite is set even after a second of frames.
        Assert.Null(promotion.ImageOfPromo.sprite);
    }
}
