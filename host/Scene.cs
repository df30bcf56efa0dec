// The start's scene: every object that the scripts use, built in code as Unity loads the scene file, each
// component with the values that the inspector would give it. Art and sound are blank placeholders with names.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Enum names with every "Team" removed, in enum order: TeamChennai gives "Chennai" and
    /// TeamRajni gives "Rajni" at index 0, the entry that the arrays below built on Teams.Skip(1)
    /// leave out.
    /// </summary>
    static readonly string[] Teams = Enum.GetNames(typeof(Team)).Select(t => t.Replace("Team", string.Empty)).ToArray();

    public static void Build()
    {
        Engine.Reset();
        Engine.Loading = true;

        // Each manager gets its own active root object named after its class.
        GameManager game = Obj("GameManager").AddComponent<GameManager>();
        GUIManager gui = Obj("GUIManager").AddComponent<GUIManager>();
        // The button click sound is an AudioSource on the GUIManager object itself, with a clip
        // that carries only its name.
        gui.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "ButtonClick" };
        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        Obj("BatManager").AddComponent<BatManager>();
        GlobalDataManager globalData = Obj("GlobalDataManager").AddComponent<GlobalDataManager>();
        Obj("MessageDownloader").AddComponent<MessageDownloader>();
        Obj("DailyAchievementsManager").AddComponent<DailyAchievementsManager>().DailyChallengeEnabled = true;
        AchievementsAndWallets wallet = Obj("AchievementsAndWallets").AddComponent<AchievementsAndWallets>();
        LeaderboardManager leaderboard = Obj("LeaderboardManager").AddComponent<LeaderboardManager>();
        Obj("RateUsManager").AddComponent<RateUsManager>().StoreLink = "market://details?id=com.rajni.cricket";
        CrossPromotionManager promotion = Obj("CrossPromotionManager").AddComponent<CrossPromotionManager>();
        promotion.AppId = 1;

        // One board id for each Match value: LeaderboardManager.UILeaderboardTapped puts these
        // three into an array in this order and indexes it by the current match, so ThreeWicket
        // (1) opens the second.
        leaderboard.AndroidLeaderBoardOne = "leaderboard_one_wicket";
        leaderboard.AndroidLeaderBoardThree = "leaderboard_three_wickets";
        leaderboard.AndroidLeaderBoardFive = "leaderboard_five_wickets";
        // Seventeen ids, each prefixed, so "nelson" becomes "achievement_nelson".
        // LeaderboardManager pairs entry i with the i-th of its seventeen GameManager flags, so
        // this order must follow that list.
        leaderboard.AchievementIds = new[] { "nelson", "double_century", "fastest_50", "fastest_100", "fastest_500",
            "fastest_1000", "fastest_5000", "no_wicket_50", "no_wicket_100", "no_wicket_500", "no_wicket_1000",
            "three_sixes_in_a_row", "six_sixes_in_a_row", "three_fours_in_a_row", "six_fours_in_a_row",
            "six_twos_in_a_row", "six_threes_in_a_row" }.Select(id => "achievement_" + id).ToArray();

        // The field.
        GameObject background = Obj("Background");
        // The field's renderer starts with the first team's background. Backgrounds below holds a
        // separate Sprite of the same name at index 0, because Art makes a new object on every
        // call.
        gui.BackgroundRenderer = Renderer(background, "BackgroundRajni");
        // One sprite per team in enum order: index 1 is "BackgroundChennai" and index 8 is
        // "BackgroundHyderabad".
        gui.Backgrounds = Teams.Select(t => Art("Background" + t)).ToArray();
        gui.TeamName = Label("TeamName", background);
        gui.PlanetScene = Obj("PlanetScene");
        gui.PeopleAnimator = Animated(Obj("Crowd"));
        // The stumps start inactive. StumpManager calls GetComponent<Animator>() on its own
        // object, so the Animator added below must sit on this same object.
        game.Stumps = Obj("Stumps", null, false);
        game.Stumps.AddComponent<StumpManager>();
        Animated(game.Stumps);
        // The ball starts inactive at (0, 4), with a Rigidbody2D beside its BallManager.
        game.Ball = Obj("Ball", null, false);
        game.Ball.transform.position = new Vector3(0, 4);
        game.Ball.AddComponent<BallManager>();
        game.Ball.AddComponent<Rigidbody2D>();
        GameObject blood = Obj("BloodAnimation");
        BloodManager bloodManager = blood.AddComponent<BloodManager>();
        // The blood sprite is a child of the animated object and starts inactive.
        bloodManager.Blood = Obj("Blood", blood, false);
        Renderer(bloodManager.Blood, "Blood");
        gui.BloodAnimator = Animated(blood);
        // Animation value 1 of the blood animator calls ShowBlood on the BloodManager.
        gui.BloodAnimator.AddEvent(1, bloodManager, "ShowBlood");

        // The batsmen: prefabs, one a team, each out animation (Action 15) with its punch.
        game.Players = Teams.Select(t => Batsman(t == "Rajni" ? t : t + "Batsman")).ToArray();

        // The landing screen is the only screen object built active. The others come from Screen
        // or Obj with active set to false.
        gui.LandingScreen = Obj("LandingScreen");
        Label("Title", gui.LandingScreen, "Rajni Cricket");

        // Each name after the first becomes an active child button of the inactive screen, with a
        // Collider2D for the raycast and a sprite of the same name.
        gui.GameTypeSelectionScreen = Screen("GameTypeSelectionScreen", "UINormalMode", "UIDailyChallengeMode", "UIRateUs");
        gui.GameSelectionAnimator = Animated(gui.GameTypeSelectionScreen);
        gui.ModeSelectionScreen = Screen("ModeSelectionScreen", "UIRajniMode", "UILeagueMode");
        gui.ModeSelectionAnimator = Animated(gui.ModeSelectionScreen);
        // Eight team buttons, as many as the league teams in Teams.Skip(1).
        gui.TeamSelectionScreen = Screen("TeamSelectionScreen", "UITeam1", "UITeam2", "UITeam3", "UITeam4", "UITeam5", "UITeam6", "UITeam7", "UITeam8", "UIHomeFromTeam");
        gui.TeamSelectionAnimator = Animated(gui.TeamSelectionScreen);

        gui.MatchSelectionScreen = Screen("MatchSelectionScreen", "UIWicket1", "UIWicket3", "UIWicket5", "UIHome", "UIMode", "UIStatisticsMatch");
        gui.MatchSelectionAnimator = Animated(gui.MatchSelectionScreen);
        // Button takes no active flag, so the daily message under the match selection screen is
        // switched off on the next line.
        GameObject messageDaily = Button("MessageDaily", gui.MatchSelectionScreen);
        messageDaily.active = false;
        gui.MessageDailyAnimator = Animated(messageDaily);
        gui.DailyMessageTextPart1 = Label("DailyMessageTextPart1", messageDaily);
        gui.DailyMessageTextPart2 = Label("DailyMessageTextPart2", messageDaily);
        // Value 4 of the match selection animation shows the daily message, and values 0, 1 and 3
        // hide it. Value 2 has no event, so at 2 the message keeps whatever state it had.
        gui.MatchSelectionAnimator.AddEvent(4, messageDaily, "SetActive", true);
        foreach (int hidden in new[] { 0, 1, 3 })
        {
            gui.MatchSelectionAnimator.AddEvent(hidden, messageDaily, "SetActive", false);
        }

        gui.InstructionScreen = Obj("InstructionScreen", null, false);
        Label("Instruction", gui.InstructionScreen, "Tap the ground while the ball is in the air: the later, the bigger the hit!");

        gui.InGameScreen = Screen("InGameScreen", "UIPause", "UIDaysStat", "UIUserSuperBall", "UIEarnSuperBall");
        gui.InGameAnimator = Animated(gui.InGameScreen);
        gui.RunsText = Label("RunsText", gui.InGameScreen);
        gui.WicketsText = Label("WicketsText", gui.InGameScreen);
        gui.BestText = Label("BestText", gui.InGameScreen);
        gui.OversText = Label("OversText", gui.InGameScreen);
        gui.SuperBallText = Label("SuperBallText", gui.InGameScreen);
        // Five hit counters in the order 1s, 2s, 3s, 4s, 6s; there is no entry for fives.
        gui.HitCounts = Labels(gui.InGameScreen, "Hit1s", "Hit2s", "Hit3s", "Hit4s", "Hit6s");
        gui.FireballInGame = Obj("FireballInGame", gui.InGameScreen, false);
        Renderer(gui.FireballInGame, "Fireball");

        gui.MessageScreen = Obj("MessageScreen", null, false);
        gui.MessageAnimator = Animated(gui.MessageScreen);
        gui.MessageText = Labels(gui.MessageScreen, "MessageText0", "MessageText1", "MessageText2");
        gui.DailyChallengeText = Obj("DailyChallengeText", gui.MessageScreen);
        Label("DailyChallenge", gui.DailyChallengeText, "Daily Challenge");

        GameObject pause = Screen("PauseScreen", "UIResume", "UIPauseReplay", "UIMuteUnmute");
        gui.PauseScreen = pause;
        // Sound is toggled through a sprite, not UI buttons. SoundButtons is empty, and MuteUnmute
        // holds the on sprite at index 0 and the off sprite at index 1.
        audio.UseUI = false;
        audio.SoundButtons = new Button[0];
        audio.MuteUnmute = new[] { Art("SoundOn"), Art("SoundOff") };
        // Takes the SpriteRenderer that Screen gave the UIMuteUnmute child of the pause screen.
        // First throws if no child has that name, so this name must stay in the PauseScreen button
        // list.
        audio.SoundButtonsGameObject = new[] { pause.transform.children.First(c => c.name == "UIMuteUnmute").GetComponent<SpriteRenderer>() };

        gui.DaysTotalPopup = Obj("DaysTotalPopup", null, false);
        // Fourteen texts in one array: 0 to 4 are today's counters on the in-game screen, 5 is
        // DayRuns, 6 to 8 are Day50s to Day200s, and 9 to 13 are the day's 1s to 6s on the popup.
        gui.DaysHitCounts = Labels(gui.InGameScreen, "Today1s", "Today2s", "Today3s", "Today4s", "Today6s")
            .Concat(Labels(gui.DaysTotalPopup, "DayRuns", "Day50s", "Day100s", "Day200s", "Day1s", "Day2s", "Day3s", "Day4s", "Day6s")).ToArray();
        gui.DailyChallengeComplPromptGO = Obj("DailyChallengeComplPrompt", null, false);
        Label("DailyChallengeDone", gui.DailyChallengeComplPromptGO, "Challenge met! Points added to your wallet.");

        gui.GameOverScreen = Screen("GameOverScreen", "UIReplay", "UIFacebook", "UILeaderBoard", "UILeaderBoardAll", "UIAchivements", "UIStatistics", "UIWallet");
        // The game over tune is an AudioSource on the screen object itself.
        gui.GameOverScreen.AddComponent<AudioSource>().clip = new AudioClip { name = "GameOverTune" };
        gui.GameOverAnimator = Animated(gui.GameOverScreen);
        gui.GameOverScore = Label("GameOverScore", gui.GameOverScreen);
        // A null sprite name leaves this renderer empty. The message art is the five sprites of
        // GameOverMessageSprite, at indices 0 to 4.
        gui.GameOverMessageRenderer = Renderer(Obj("GameOverMessage", gui.GameOverScreen), null);
        gui.GameOverMessageSprite = Enumerable.Range(0, 5).Select(i => Art("GameOverMessage" + i)).ToArray();
        // The promotion image starts hidden. Clicks on its UI Button go to
        // CrossPromotionManager.OnImageClick.
        GameObject promo = Obj("PromoImage", gui.GameOverScreen, false);
        promotion.ImageOfPromo = promo.AddComponent<Image>();
        promo.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(promotion.OnImageClick);

        // League scores on the game over screen: shown by its animation for a league team (2), hidden for Rajni (1).
        GameObject league = Obj("LeagueScores", gui.GameOverScreen, false);
        // UIIPLToggle is a collider button inside the league panel and starts with the ToggleToday
        // sprite. IPLToggleSprite holds ToggleToday at 0 and ToggleAllTime at 1.
        gui.ToggleIPL = Renderer(Button("UIIPLToggle", league), "ToggleToday");
        gui.IPLToggleSprite = new[] { Art("ToggleToday"), Art("ToggleAllTime") };
        // IPLScores[0] holds the all-time scores and starts hidden. IPLScores[1] holds today's
        // scores and starts shown, which fits the ToggleToday sprite above.
        gui.IPLScores = new[] { Obj("AllTimeScores", league, false), Obj("TodaysScores", league) };
        // Nineteen labels: 0 to 7 are the all-time team scores named by team, 8 to 10 are
        // MatchRuns, YourTeamTotal and YourScoreFor, and 11 to 18 are today's team scores, such as
        // "TodayChennai".
        gui.LeagueTeamScores = Labels(gui.IPLScores[0], Teams.Skip(1).ToArray())
            .Concat(Labels(league, "MatchRuns", "YourTeamTotal", "YourScoreFor"))
            .Concat(Labels(gui.IPLScores[1], Teams.Skip(1).Select(t => "Today" + t).ToArray())).ToArray();
        // Sixteen bars: the first eight under the all-time scores, then eight under today's, each
        // group in team order.
        gui.LeagueTeamBars = gui.IPLScores.SelectMany(scores => Teams.Skip(1).Select(t => Obj("Bar" + t, scores))).ToArray();
        // Both game over values show the promo image. Value 2 turns the league scores on and value
        // 1 turns them off.
        foreach (int value in new[] { 1, 2 })
        {
            gui.GameOverAnimator.AddEvent(value, promotion, "ShowPromoImage");
            gui.GameOverAnimator.AddEvent(value, league, "SetActive", value == 2);
        }

        gui.StatisticScreen = Screen("StatisticScreen", "UIStatsBack");
        // One label per TotalNames entry, such as "TotalSixes". DisplayStatisticData writes
        // totals[i] into StatisticTexts[i], so both arrays must come from the same list in the
        // same order.
        globalData.StatisticTexts = Labels(gui.StatisticScreen, GlobalDataManager.TotalNames.Select(n => "Total" + n).ToArray());
        // Nine last-match labels in LastMatchNames order, which DisplayLastMatchData fills index
        // by index.
        globalData.LastMatchTexts = Labels(gui.StatisticScreen, GlobalDataManager.LastMatchNames.Select(n => "Last" + n).ToArray());

        gui.ExitScreen = Screen("ExitScreen", "UIExitYes", "UIExitNo");
        Label("ExitQuestion", gui.ExitScreen, "Exit the game?");

        // The challenges and wallet screen: UI buttons.
        gui.ChallengeDetailsScreen = Obj("ChallengeDetailsScreen", null, false);
        // EarnedButtonText is a UI Text on the earned tab button. Each UIButton sends its click to
        // the GUIManager method passed with it.
        gui.EarnedButtonText = Text("EarnedButtonText", UIButton("UIEarnedTab", gui.ChallengeDetailsScreen, gui.AchivementTabPressed));
        UIButton("UIWalletTab", gui.ChallengeDetailsScreen, gui.WalletTabPressed);
        UIButton("UIChallengesTab", gui.ChallengeDetailsScreen, gui.ChallengesTabPressed);
        UIButton("UISync", gui.ChallengeDetailsScreen, gui.SyncDataTapped);
        UIButton("UIWalletBack", gui.ChallengeDetailsScreen, gui.WalletBackPressed);
        gui.AchievementTab = Obj("AchievementTab", gui.ChallengeDetailsScreen);
        gui.EarnedContentPanel = Obj("EarnedContentPanel", gui.AchievementTab);
        gui.WalletTab = Obj("WalletTab", gui.ChallengeDetailsScreen, false);
        // wallet.UI[0] is the balance panel and the only one of the three that starts active; the
        // redeem and redeem-done panels start hidden. WalletBalance is a child of the first.
        wallet.UI = new[] { Obj("WalletBalancePanel", gui.WalletTab), Obj("RedeemPanel", gui.WalletTab, false), Obj("RedeemDonePanel", gui.WalletTab, false) };
        wallet.WalletBalance = Text("WalletBalance", wallet.UI[0]);
        // Hidden until callWallet turns it on for the length of a request.
        wallet.LoadingWallet = Obj("LoadingWallet", gui.WalletTab, false);
        Text("Loading", wallet.LoadingWallet).text = "Loading wallet...";
        gui.ChallengesTab = Obj("ChallengesTab", gui.ChallengeDetailsScreen, false);
        gui.ChallengeContentPanel = Obj("ChallengeContentPanel", gui.ChallengesTab);
        // Both rows are prefabs, and Row fills their managers' Message, Points and AchDate texts
        // by reflection.
        gui.EarnedRow = Row<EarnedRowManager>("EarnedRow");
        gui.ChallengeRow = Row<ChallengeRowManager>("ChallengeRow");

        gui.Toast = Obj("Toast", null, false);
        gui.ToastMessage = Text("ToastMessage", gui.Toast);

        Engine.Loaded();
    }

    /// <summary>
    /// The active flag is set before parenting. With no parent, the object stays at the root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { active = active };
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    /// <summary>
    /// Each call makes a new Sprite, so two calls with the same name give two distinct objects.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// A null name leaves the renderer without a sprite, as for the game over message.
    /// </summary>
    static SpriteRenderer Renderer(GameObject go, string sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : Art(sprite);
        return renderer;
    }

    static Animator Animated(GameObject go)
    {
        return go.AddComponent<Animator>();
    }

    static TextMesh Label(string name, GameObject parent, string text = "")
    {
        TextMesh label = Obj(name, parent).AddComponent<TextMesh>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// One label per name, each a child of parent, returned in the order of names.
    /// </summary>
    static TextMesh[] Labels(GameObject parent, params string[] names)
    {
        return names.Select(name => Label(name, parent)).ToArray();
    }

    static Text Text(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    // A 2D button: a collider that GUIManager's raycast hits.
    static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<Collider2D>();
        return button;
    }

    /// <summary>
    /// The screen root is built inactive, and every button gets a sprite named like itself.
    /// </summary>
    static GameObject Screen(string name, params string[] buttons)
    {
        GameObject screen = Obj(name, null, false);
        foreach (string button in buttons)
        {
            Renderer(Button(button, screen), button);
        }
        return screen;
    }

    static GameObject UIButton(string name, GameObject parent, Action onClick)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Every batsman is a prefab tagged "Player", the tag that BatManager.PlayerAnimator looks up.
    /// </summary>
    static GameObject Batsman(string name)
    {
        GameObject batsman = Obj(name);
        batsman.prefab = true;
        batsman.tag = "Player";
        Renderer(batsman, name);
        batsman.AddComponent<AudioSource>();
        PunchAudioManager punch = batsman.AddComponent<PunchAudioManager>();
        // The three clips carry only names.
        punch.Dish = new AudioClip { name = "Dish" };
        punch.Punch = new AudioClip { name = "Punch" };
        punch.Background = new AudioClip { name = "Background" };
        Animated(batsman).AddEvent(15, punch, "PlayPunch");
        return batsman;
    }

    // A row prefab of the wallet screen, with its three texts.
    static GameObject Row<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject row = Obj(name);
        row.prefab = true;
        T manager = row.AddComponent<T>();
        // Each of these names must be a public field of T. GetField returns null for a missing
        // field, and SetValue then throws.
        foreach (string field in new[] { "Message", "Points", "AchDate" })
        {
            typeof(T).GetField(field).SetValue(manager, Text(field, row));
        }
        return row;
    }
}
