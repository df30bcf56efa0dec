/*
 * Drives the game's menus and in-game HUD from a single MonoBehaviour. Each frame it reads the
 * Escape key and taps, raycasts taps onto 2D colliders and dispatches on the tapped object's name,
 * switching screen GameObjects and Animator "Action" integers. It tracks CurrentScreenState so
 * that Escape and app pauses know where they are. Most screen changes are coroutines that play a
 * hide animation, wait 0.75 s, then swap screens and set the new state. It also fills scores,
 * overs, hit counts, daily totals, league bar charts and wallet rows from GameManager,
 * DailyAchievementsManager, GlobalDataManager and SaveManager, and other code reaches it through
 * the static Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    
    /// <summary>
    /// Counts how many GUIManager components have run Start. Nothing shown ever decrements it, so
    /// only the first Start assigns myInstance.
    /// </summary>
    private static int instances;
    private static GUIManager myInstance = null;
    /// <summary>
    /// Returns the cached manager. If none is cached yet, it searches the scene once and caches the
    /// result, so callers may reach it before Start has run.
    /// </summary>
    public static GUIManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                // When no GUIManager exists, the cast leaves null, Instance returns null, and the
                // search runs again on the next access.
                myInstance = FindObjectOfType(typeof(GUIManager)) as GUIManager;
            }
            return myInstance;
        }
    }

    /// <summary>
    /// ~0 sets every bit, so the tap raycast hits colliders on all layers unless the Inspector
    /// value narrows it.
    /// </summary>
    public LayerMask Mask = ~0;
    /// <summary>
    /// Every screen transition writes this. The Escape handler and OnApplicationPause read it to
    /// decide what "back" or "pause" means.
    /// </summary>
    public ScreenState CurrentScreenState;
    /// <summary>
    /// Set when the match selection screen opens for a pending daily challenge. The "MessageDaily"
    /// tap reads it to start the matching wicket count.
    /// </summary>
    public MatchForDaily CurrentMatchForDaily;
    /// <summary>
    /// Runs before any Start, so the frame settings are in place before the first frame.
    /// </summary>
    private void Awake()
    {
        try 
        {
            // Unity ignores targetFrameRate while vSyncCount is non-zero, so vsync is turned off
            // first for the 60 fps cap to apply.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    private void Start()
    {
        try 
        {
            // A second manager only logs the warning and keeps the first as Instance. It still
            // runs the rest of this method, including starting its own landing-screen timer.
            instances++;
            if (instances > 1) 
            {
                Debug.Log("Warning: There are more than one GUIManager at the level");
            } 
            else 
            {
                myInstance = this;
            }
            
            GoogleAnalytics.Instance.LogScreen("Game Launched");
            // Starts the timer that removes the landing screen after 5 seconds and opens the game
            // type selection.
            StartCoroutine(hideRajniScreen());
            // Keeps the device screen awake while the game is open.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    void OnApplicationPause(bool isInterrupted) //Fired when the app goes to the background and vice versa.
    {
        try 
        {
            // Only an active match is paused on backgrounding. PausedPressed further requires
            // wickets to remain, so a finished match is left as is.
            if (isInterrupted && CurrentScreenState == ScreenState.InGameScreen) 
            {
                PausedPressed();
            }
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }
    
    private void Update()
    {
        try 
        {
            // Polls input once per frame. Both the Escape key and tap handling live in
            // getInGameUITap.
            getInGameUITap();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Screen roots are toggled with SetActive. Every one of them must be assigned in the
    /// Inspector, or the transitions that touch it throw and are only logged.
    /// </summary>
    public GameObject LandingScreen;
    public GameObject MatchSelectionScreen;
    public GameObject InGameScreen;
    public GameObject GameOverScreen;
    public GameObject InstructionScreen;
    public GameObject StatisticScreen;
    public GameObject PauseScreen;
    public GameObject ExitScreen;
    public GameObject ChallengeDetailsScreen;
    public GameObject MessageScreen;
    public GameObject DailyChallengeText;
    public GameObject FireballInGame;
    public GameObject PlanetScene;
    public GameObject DaysTotalPopup;
    public GameObject DailyChallengeComplPromptGO;

    //League Mode
    public GameObject ModeSelectionScreen;
    public GameObject TeamSelectionScreen;
    public GameObject GameTypeSelectionScreen;
    /// <summary>
    /// Used as 16 bars: indices 0–7 hold the all-time team totals and 8–15 hold today's totals, in
    /// the same team order as DisplayLeagueSectionScores.
    /// </summary>
    public GameObject[] LeagueTeamBars;
    /// <summary>
    /// Two leaderboard panels. The "UIIPLToggle" tap always shows exactly one of them.
    /// </summary>
    public GameObject[] IPLScores;

    public GameObject EarnedContentPanel;
    public GameObject EarnedRow;
    public GameObject AchievementTab;
    public GameObject WalletTab;

    public GameObject ChallengesTab;
    public GameObject ChallengeRow;
    public GameObject ChallengeContentPanel;

    public GameObject Toast;
    public Text ToastMessage;
    
    public TextMesh RunsText;
    public TextMesh WicketsText;
    public TextMesh BestText;
    public TextMesh OversText;
    public TextMesh GameOverScore;

    /// <summary>
    /// Three lines. Index 0 holds a message of six words or fewer; indices 1 and 2 hold the two
    /// halves of a longer one.
    /// </summary>
    public TextMesh[] MessageText;
    public TextMesh DailyMessageTextPart1;
    public TextMesh DailyMessageTextPart2;

    /// <summary>
    /// Five counters in the order ones, twos, threes, fours, sixes, filled by
    /// DisplayRunsAndSuperBall.
    /// </summary>
    public TextMesh[] HitCounts;

    /// <summary>
    /// Fourteen labels. Indices 0–4 are today's per-shot totals (blank when zero), 5 is today's
    /// runs, 6–8 are today's 50/100/200 counts, and 9–13 repeat 0–4 but show "0" instead of blank.
    /// </summary>
    public TextMesh[] DaysHitCounts;
    public TextMesh TotalDailyChallengePoints; // not used now.

    //League Mode
    public TextMesh[] LeagueTeamScores;
    /// <summary>
    /// Shows the selected league team's name. Paths that select the non-league team clear it,
    /// because setBackground only writes it for league teams.
    /// </summary>
    public TextMesh TeamName;

    public TextMesh TickerText;

    public TextMesh SuperBallText;

    //Animators
    public Animator MatchSelectionAnimator;
    /// <summary>
    /// Score-related animator assigned in the Inspector.
    /// </summary>
    public Animator ScoreAnimator;
    public Animator InGameAnimator;
    public Animator GameOverAnimator;
    public Animator MessageAnimator;
    public Animator MessageDailyAnimator;
    public Animator PeopleAnimator;
    public Animator BloodAnimator;
    public Animator ModeSelectionAnimator;
    public Animator TeamSelectionAnimator;
    public Animator GameSelectionAnimator;

    /// <summary>
    /// Index 0 is reserved for scores under 10. Every higher score picks randomly from index 1
    /// onward, so the array needs at least two sprites.
    /// </summary>
    public Sprite[] GameOverMessageSprite;
    /// <summary>
    /// Indexed by the integer value of the Team enum, so the array order must follow the enum's
    /// declaration order.
    /// </summary>
    public Sprite[] Backgrounds;
    /// <summary>
    /// Two sprites for the toggle button: index 0 while IPLScores[1] is shown, index 1 while
    /// IPLScores[0] is shown.
    /// </summary>
    public Sprite[] IPLToggleSprite;
    public SpriteRenderer GameOverMessageRenderer;

    public SpriteRenderer BackgroundRenderer;
    public SpriteRenderer ToggleIPL;

    public Text Error;
    public Text EarnedButtonText;

    /// <summary>
    /// True while the quit confirmation is open. The next Escape then closes it instead of acting
    /// on the screen behind it.
    /// </summary>
    bool exitPopupShown = false;

    private void getInGameUITap()
    {
        try 
        {

            // Escape (the Android back button) first closes an open quit popup. Otherwise it steps
            // back one screen based on CurrentScreenState.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (exitPopupShown)
                {
                    ExitScreen.SetActive(false);
                    exitPopupShown = false;
                }
                else
                {

                    // States without a case here, such as the landing screen, ignore Escape.
                    switch (CurrentScreenState) 
                    {
                        case ScreenState.ChallengeDetailsScreen:

                            WalletBackPressed();
                            break;


                        case ScreenState.StatisticScreen:

                            StatisticsBackPressed();
                            break;


                        // From match selection, Escape goes back to game type selection, the same
                        // as the "UIHome" tap.
                        case ScreenState.MatchSelectionScreen:

                            StartCoroutine(hideMatchShowMode());
                            break;


                        // At the first menu screen there is nothing to go back to, so Escape asks
                        // whether to quit.
                        case ScreenState.GameTypeSelectionScreen:

                            ExitScreen.SetActive(true);
                            exitPopupShown = true;
                            break;


                        case ScreenState.TeamSelectionScreen:

                            StartCoroutine(hideTeamShowMode());
                            break;


                        // During play, Escape pauses; a second Escape on the pause screen then
                        // offers to quit.
                        case ScreenState.InGameScreen:

                            PausedPressed();
                            break;


                        case ScreenState.GamePauseScreen:

                            ExitScreen.SetActive(true);
                            exitPopupShown = true;
                            break;


                        case ScreenState.GameOverScreen:

                            ExitScreen.SetActive(true);
                            exitPopupShown = true;
                            break;


                        case ScreenState.ModeSelectionScreen:

                            StartCoroutine(hideLeagueModeShowMatch());
                            break;
                    }

                }


            }

            if (Input.GetMouseButtonDown (0)) {
                
                // Converts the touch from screen pixels to world space. z is zeroed so the point
                // lies on the 2D plane the colliders use.
                inputPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
                inputPos.z = 0f;
                // A zero direction with a tiny distance turns the raycast into a point test: it
                // hits whichever collider on the Mask layers contains the tap point.
                hit = Physics2D.Raycast (inputPos, new Vector2 (0, 0), 0.1f, Mask);
                
                if (hit.collider != null) {
                    // The pressed transform is remembered so the release is sent to the same
                    // object even if the finger has moved off it.
                    buttonTapped = hit.transform;
                    ButtonDown(buttonTapped);
                } 
                else {
                    // Clearing it on a miss stops the following release from firing a button that
                    // was pressed earlier.
                    buttonTapped = null;
                }
            } 
            else if (Input.GetMouseButtonUp (0) && buttonTapped != null) 
            {
                // The release acts on the transform captured at press time. There is no check that
                // the pointer is still over it.
                Instance.ButtonUp(buttonTapped);
            }
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Visual press feedback: shrinks the pressed object to 80% of its current scale. ButtonUp
    /// undoes this with the inverse factor.
    /// </summary>
    public void ButtonDown(Transform button) {
        try 
        {
            // Full-screen backdrops have colliders but are not buttons, so they get neither the
            // scaling nor, in ButtonUp, a sound or an action.
            if (button.name == "PlanetScene"  ||
                button.name == "Background") {
                return;
            }
            // The IPL toggle is excluded from the press scaling, and ButtonUp skips restoring it,
            // so the pair stays balanced.
            if (button.name != "UIIPLToggle")
            {
                var scale = button.transform.localScale;
                button.transform.localScale = scale * 0.8f;
            }
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }
    
    /// <summary>
    /// Restores the press scale, runs the action matching the object's name, then plays this
    /// object's AudioSource as a click. Renaming a button in the scene silently disconnects it from
    /// its case.
    /// </summary>
    public void ButtonUp(Transform button)
    {
        try 
        {
            if (button.name == "PlanetScene"  ||
                button.name == "Background") 
            {
                return;
            }
            if (button.name != "UIIPLToggle")
            {
                var scale = button.transform.localScale;
                // Multiplying by 1/0.8 = 1.25 returns the scale to where it started: 1.0 × 0.8 =
                // 0.8 on press, then 0.8 × 1.25 = 1.0 on release.
                button.transform.localScale = scale * (1f/0.8f);
            }
            
            switch (button.name) 
            {

                //InGameScreen Buttons
                case "UIPause":

                    PausedPressed();
                    break;

                case "UIDaysStat":

                    // Opens the day's totals popup on top of the pause screen. ResumePressed
                    // closes it again.
                    DaysTotalPopup.SetActive(true);
                    PausedPressed();
                    break;

                //PauseScreen Buttons
                case "UIResume":
                    
                    ResumePressed();
                    break;

                case "UIPauseReplay":
                    
                    // The running game is restarted before the screens are hidden. PlayAgainTapped
                    // then reopens match selection without the instruction screen.
                    GameManager.Instance.PauseRestartGame();
                    InGameScreen.SetActive(false);
                    PauseScreen.SetActive (false);
                    PlayAgainTapped();
                    break;

                case "UIMuteUnmute":
                    
                    AudioManager.Instance.ChangeMuteUnmute();
                    break;

                //GameOverScreen Buttons
                case "UIReplay":

                    PlayAgainTapped();
                    break;

                case "UIFacebook": 

                    GeneralSharing.Instance.OnMediaSharingTapped();
                    GoogleAnalytics.Instance.LogScreen("Screen Shot Shared");
                    break;

                case "UILeaderBoard":

                    LeaderboardManager.Instance.UILeaderboardTapped();
                    break;

                case "UILeaderBoardAll":

                    LeaderboardManager.Instance.UIAllLeaderboardTapped();
                    break;

                case "UIAchivements":

                    LeaderboardManager.Instance.UIAchievementsTapped();
                    break;

                case "UIStatistics":

                    // Records that statistics came from the game-over screen, so
                    // StatisticsBackPressed brings that screen back.
                    StatisticsFromEndScreen = true;
                    StatisticsPressed();
                    break;

                //StatisticsScreen Buttons
                case "UIStatsBack":

                    StatisticsBackPressed();
                    break;

                case "UIWallet":

                    // The wallet opens only in daily challenge mode; otherwise a toast explains
                    // why. This button sets the end-screen flag, so Back returns to the game-over
                    // screen.
                    if (GameManager.Instance.GameModeDailyChallenge) 
                    {
                        WalletDetailsFromEndScreen = true;
                        WalletPressed();
                    } 
                    else 
                    { 
                        ToastMessage.text = "Wallet is accessible from Daily Challenge Mode.";
                        ShowToastMessage();
                    }
                    break;

                case "UIStatisticsMatch":

                    // Same as "UIWallet", except the flag is cleared, so Back from the wallet
                    // leaves state at match selection instead of restoring the game-over screen.
                    if (GameManager.Instance.GameModeDailyChallenge) 
                    {
                        WalletDetailsFromEndScreen = false;
                        WalletPressed();
                    } 
                    else 
                    { 

                        ToastMessage.text = "Wallet is accessible from Daily Challenge Mode.";
                        ShowToastMessage();
                    }
                    break;

                //MatchSelectionScreen Buttons
                case "UIWicket1":

                    Wicket1OptionTapped();
                    break;

                case "UIWicket3":

                    Wicket3OptionTapped();
                    break;

                case "UIWicket5":

                    Wicket5OptionTapped();
                    break;
                
                case "UIExitNo":

                    ExitScreen.SetActive(false);
                    exitPopupShown = false;
                    break;

                case "UIExitYes":

                    Application.Quit();
                    break;

                //Game Type Selection Screen
                case "UIRajniMode":

                    // Selecting the non-league team: clear the team label, because setBackground
                    // only fills it for league teams, then set the background and go to match
                    // selection.
                    TeamName.text = string.Empty;
                    GameManager.Instance.CurrentTeam = Team.TeamRajni;
                    setBackground();
                    StartCoroutine(hideLeagueModeShowMatch ());
                    break;

                case "UILeagueMode":

                    // League mode first shows team selection. Each team tap sets CurrentTeam and
                    // its background before opening match selection.
                    StartCoroutine(hideModeShowTeam ());
                    break;

                case "UIRateUs":

                    GoogleAnalytics.Instance.LogScreen("Rate Us Tapped");
                    RateUsManager.Instance.UIRateUsTapped();
                    break;

                //League Mode Team Selection Screen
                case "UITeam1":

                    GameManager.Instance.CurrentTeam = Team.TeamChennai;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam2":

                    GameManager.Instance.CurrentTeam = Team.TeamMumbai;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam3":

                    GameManager.Instance.CurrentTeam = Team.TeamBangalore;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam4":

                    GameManager.Instance.CurrentTeam = Team.TeamDelhi;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam5":

                    GameManager.Instance.CurrentTeam = Team.TeamKolkata;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam6":

                    GameManager.Instance.CurrentTeam = Team.TeamPunjab;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam7":

                    GameManager.Instance.CurrentTeam = Team.TeamRajasthan;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UITeam8":

                    GameManager.Instance.CurrentTeam = Team.TeamHyderabad;
                    setBackground();
                    StartCoroutine(hideTeamShowMatch());
                    break;

                case "UIHome":

                    StartCoroutine(hideMatchShowMode());
                    break;

                case "UIHomeFromTeam":

                    StartCoroutine(hideTeamShowMode ());
                    break;

                //League Mode Leaderboards
                case "UIIPLToggle":

                    // IPLAllTime starts false, so the first tap shows IPLScores[0] with sprite 1
                    // and sets the flag. The next tap swaps back, and so on alternately.
                    if (IPLAllTime == true)
                    {
                        IPLScores[0].SetActive(false);
                        IPLScores[1].SetActive(true);
                        ToggleIPL.sprite = IPLToggleSprite[0];
                        IPLAllTime = false;
                    }
                    else
                    {
                        IPLScores[0].SetActive(true);
                        IPLScores[1].SetActive(false);
                        ToggleIPL.sprite = IPLToggleSprite[1];
                        IPLAllTime = true;
                    }
                    break;

                //ModeSelectionScreen Buttons
                case "UINormalMode":

                    TeamName.text = string.Empty;
                    // Marking today's achievement done before leaving makes match selection and
                    // the wicket taps use the normal animator paths instead of the daily-challenge
                    // ones.
                    DailyAchievementsManager.Instance.TodayAchievementDone = true;
                    GameManager.Instance.CurrentTeam = Team.TeamRajni;
                    GameManager.Instance.GameModeDailyChallenge = false;
                    setBackground();
                    StartCoroutine(hideModeShowMatch());
                    break;

                case "UIDailyChallengeMode":

                    // This tap only starts the login. Switching the UI into daily mode is done by
                    // ShowDailyChallengeUI.
                    FacebookManager.Instance.Login ();
                    break;

                case "UIMode":

                    StartCoroutine(hideMatchShowLeagueMode());
                    break;

                //InGame Buttons
                case "UIUserSuperBall":
                
                    // A super ball is used only when one is in stock and none is already active,
                    // so repeated taps cannot use two on one ball.
                    if (GameManager.Instance.SuperBallCount > 0) 
                    {
                        if (GameManager.Instance.IsSuperBall == false) 
                        {
                            GameManager.Instance.IsSuperBall = true;

                            Instance.FireballInGame.SetActive (true);
                            // The stored count is changed by -1 and then read back, so GameManager
                            // and the label both show the value SaveManager holds.
                            SaveManager.SetSuperBallCount(-1);
                            
                            GameManager.Instance.SuperBallCount = SaveManager.GetSuperBallCount();
                            SuperBallText.text = GameManager.Instance.SuperBallCount.ToString();

                            GoogleAnalytics.Instance.LogScreen("Superball Used");
                        }
                    } 
                    else 
                    {
                        Debug.Log("No Super Balls");
                    }

                    break;

                case "UIEarnSuperBall":
                    // Only requests the ad here. AddSuperBall is the method that credits balls.
                    UnityAdsManager.showad();
                    break;

                //In Game Jokes or Messages
                case "MessageDaily":

                    // An offline device gets a toast and returns early, which also skips the click
                    // sound at the end of this method.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Instance.ToastMessage.text = "You are offline, Check your internet connection";
                        Instance.ShowToastMessage();
                        return;
                    }

                    // Starts the match type chosen for today's challenge. If CurrentMatchForDaily
                    // is none of the three values, nothing starts.
                    switch (CurrentMatchForDaily)
                    {
                        case MatchForDaily.OneWicket:
                            Wicket1OptionTapped();
                            break;
                        case MatchForDaily.ThreeWicket:
                            Wicket3OptionTapped();
                            break;
                        case MatchForDaily.FiveWicket:
                            Wicket5OptionTapped();
                            break;
                    }
                    break;
            }
            // Plays for every handled name and also for unknown ones. The only paths that skip it
            // are the early returns above.
            GetComponent<AudioSource>().Play();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Credits the ad reward amount through SaveManager, then re-reads the stored total into
    /// GameManager and the label.
    /// </summary>
    public void AddSuperBall()
    {
        SaveManager.SetSuperBallCount(MessageDownloader.Instance.SuperBallOnAds);
        GameManager.Instance.SuperBallCount = SaveManager.GetSuperBallCount();
        SuperBallText.text = GameManager.Instance.SuperBallCount.ToString(); 
    }
    /// <summary>
    /// Enters daily challenge mode with the non-league team and moves from game type selection to
    /// match selection, where showMatchSelectionScreen loads today's challenge.
    /// </summary>
    public void ShowDailyChallengeUI ()
    {
        try
        {
            TeamName.text = string.Empty;
            GameManager.Instance.CurrentTeam = Team.TeamRajni;
            GameManager.Instance.GameModeDailyChallenge = true;
            setBackground();
            StartCoroutine(hideModeShowMatch());
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    /// <summary>
    /// Each transition coroutine plays a hide animation and waits 0.75 s for it to finish before
    /// deactivating the screen. Changing the clip length means changing these waits.
    /// </summary>
    private IEnumerator hideTeamShowMatch()
    {
        TeamSelectionAnimator.SetInteger("Action", 1);
        yield return new WaitForSeconds(0.75f);
        TeamSelectionScreen.SetActive(false);
        showMatchSelectionScreen ();
    }
    private IEnumerator hideMatchShowMode() //Game Mode Tap
    {
        // Action 3 replaces Action 1 while a daily challenge is enabled and not yet done, so match
        // selection is hidden with the variant used when the daily message is showing.
        if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            if (DailyAchievementsManager.Instance.TodayAchievementDone == false)
            {
                MatchSelectionAnimator.SetInteger("Action", 3);
            }
            else 
            {
                MatchSelectionAnimator.SetInteger("Action", 1);
            }
        }
        else
        {
            MatchSelectionAnimator.SetInteger("Action", 1);
        }
        yield return new WaitForSeconds(0.75f);
        MatchSelectionScreen.SetActive(false);
        // Goes back to the game type screen and restarts its show animation with Action 0.
        GameTypeSelectionScreen.SetActive(true);
        GameSelectionAnimator.SetInteger("Action", 0);
        CurrentScreenState = ScreenState.GameTypeSelectionScreen;
    }

    /// <summary>
    /// Same hide logic as hideMatchShowMode, but the destination is ModeSelectionScreen.
    /// </summary>
    private IEnumerator hideMatchShowLeagueMode()
    {
        if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            if (DailyAchievementsManager.Instance.TodayAchievementDone == false)
            {
                MatchSelectionAnimator.SetInteger("Action", 3);
            }
            else
            {
                MatchSelectionAnimator.SetInteger("Action", 1);
            }
        }
        else
        {
            MatchSelectionAnimator.SetInteger("Action", 1);
        }
        yield return new WaitForSeconds(0.75f);
        MatchSelectionScreen.SetActive(false);
        ModeSelectionScreen.SetActive(true);
        ModeSelectionAnimator.SetInteger("Action", 0);
        CurrentScreenState = ScreenState.ModeSelectionScreen;
    }

    /// <summary>
    /// Back from team selection to ModeSelectionScreen without choosing a team.
    /// </summary>
    private IEnumerator hideTeamShowMode()
    {
        TeamSelectionAnimator.SetInteger("Action", 1);
        yield return new WaitForSeconds(0.75f);
        TeamSelectionScreen.SetActive (false);
        ModeSelectionScreen.SetActive (true);
        ModeSelectionAnimator.SetInteger("Action", 0);
        CurrentScreenState = ScreenState.ModeSelectionScreen;
    }
    private IEnumerator hideModeShowTeam()
    {
        ModeSelectionAnimator.SetInteger("Action", 1);
        yield return new WaitForSeconds(0.75f);
        // TeamMode is set only after the wait, once the team screen is about to appear. The
        // match-selection transitions below clear it again.
        GameManager.Instance.TeamMode = true;
        ModeSelectionScreen.SetActive(false);
        TeamSelectionScreen.SetActive(true);
        TeamSelectionAnimator.SetInteger("Action", 0);
        CurrentScreenState = ScreenState.TeamSelectionScreen;
    }

    /// <summary>
    /// Leaves GameTypeSelectionScreen for match selection and clears TeamMode.
    /// </summary>
    private IEnumerator hideModeShowMatch()
    {
        GameSelectionAnimator.SetInteger("Action", 1);
        yield return new WaitForSeconds(0.75f);
        GameManager.Instance.TeamMode = false;
        GameTypeSelectionScreen.SetActive(false);
        showMatchSelectionScreen();
    }

    /// <summary>
    /// Leaves ModeSelectionScreen for match selection and clears TeamMode, as taken after choosing
    /// the non-league team.
    /// </summary>
    private IEnumerator hideLeagueModeShowMatch()
    {
        ModeSelectionAnimator.SetInteger("Action", 1);
        yield return new WaitForSeconds(0.75f);
        GameManager.Instance.TeamMode = false;
        ModeSelectionScreen.SetActive(false);
        showMatchSelectionScreen();
    }

    /// <summary>
    /// Pauses only while GameManager still has wickets left. With zero wickets the match is over
    /// and the pause screen stays hidden.
    /// </summary>
    public void PausedPressed() 
    {
        try 
        {
            if (GameManager.Instance.Wickets != 0) 
            {
                // The planet backdrop is hidden while paused. ResumePressed does not turn it back
                // on.
                PlanetScene.SetActive(false);
                GameManager.Instance.PauseGame();
                PauseScreen.SetActive(true);
                CurrentScreenState = ScreenState.GamePauseScreen;
            }
        }
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    void ResumePressed() 
    {
        try 
        {
            // Also closes the day's totals popup in case "UIDaysStat" opened it with the pause.
            DaysTotalPopup.SetActive(false);
            GameManager.Instance.ResumeGame();
            PauseScreen.SetActive(false);
            CurrentScreenState = ScreenState.InGameScreen;
        }
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Once set by "UIStatistics", nothing shown clears it, so later Back presses from statistics
    /// also restore the game-over screen.
    /// </summary>
    bool StatisticsFromEndScreen = false;
    bool IPLAllTime = false;
    bool WalletDetailsFromEndScreen = false;
    /// <summary>
    /// Fetches and renders the data before showing the screen. The game-over screen is hidden only
    /// when statistics were opened from it.
    /// </summary>
    void StatisticsPressed() 
    {
        try 
        {
            GlobalDataManager.Instance.GetStatisticsData();
            GlobalDataManager.Instance.DisplayLastMatchData();
            GlobalDataManager.Instance.DisplayStatisticData();
            
            StatisticScreen.SetActive(true);
            if (StatisticsFromEndScreen)
            {
                GameOverScreen.SetActive(false);
            }
            CurrentScreenState = ScreenState.StatisticScreen;
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    void WalletPressed() 
    {
        try 
        {
            int TotalPoints = 0;
            // The screen is shown before the rows are built, so FindObjectsOfType below can find
            // the rows from the previous opening.
            ChallengeDetailsScreen.SetActive(true);
            AchievementsAndWallets.MyWallet.GetWalletDetailsForId(GameManager.Instance.FBID);

            AchievementTab.SetActive(true);
            WalletTab.SetActive(false);
            ChallengesTab.SetActive(false);
            
            // Earlier rows are destroyed before new ones are added, so reopening does not
            // duplicate entries. Destroy takes effect at the end of the frame.
            UnityEngine.Object [] RowsChallengeDestroy = GameObject.FindObjectsOfType (typeof(EarnedRowManager));
            
            foreach (EarnedRowManager EachRow in RowsChallengeDestroy) 
            {
                Destroy(EachRow.gameObject);
            }
            
            // Builds one row per earned achievement and sums their points for the tab button. For
            // example, 10 + 25 gives "Earned (35)".
            foreach (EarnedAchievement Achievements in DailyAchievementsManager.Instance.EarnedAchievements) 
            {
                GameObject RowInstantiate = Instantiate (EarnedRow) as GameObject;
                EarnedRowManager RowChallengeManager = RowInstantiate.GetComponent<EarnedRowManager>();
                
                RowChallengeManager.Message.text = Achievements.Message.Trim();
                RowChallengeManager.Points.text = Achievements.Points.ToString();
                // A date-only value prints with a "00:00:00" time part, which is removed here so
                // that only the date remains.
                RowChallengeManager.AchDate.text = Achievements.Date.ToString().Replace("00:00:00", string.Empty);
                
                RowInstantiate.transform.SetParent (EarnedContentPanel.transform);
                // Reparenting keeps the world scale by default, so the local scale is reset to one
                // to match the layout.
                RowInstantiate.transform.localScale = Vector3.one;

                TotalPoints += Achievements.Points;
            }
            EarnedButtonText.text = "Earned (" + TotalPoints.ToString() + ")";

            // WalletDetailsFromEndScreen decides whether the game-over screen is hidden here and
            // restored by WalletBackPressed.
            if (WalletDetailsFromEndScreen)
            {
                GameOverScreen.SetActive(false);
            }
            CurrentScreenState = ScreenState.ChallengeDetailsScreen;
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Returns to wherever the wallet was opened from: the game-over screen or match selection.
    /// </summary>
    public void WalletBackPressed() 
    {
        try 
        {
            if (WalletDetailsFromEndScreen)
            {
                GameOverScreen.SetActive(true);
                CurrentScreenState = ScreenState.GameOverScreen;
            } 
            else 
            {
                CurrentScreenState = ScreenState.MatchSelectionScreen;
            }
            ChallengeDetailsScreen.SetActive(false);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        } 
    }

    /// <summary>
    /// The achievement, wallet and challenges tabs are mutually exclusive; each tab handler turns
    /// on its own tab and off the other two.
    /// </summary>
    public void AchivementTabPressed ()
    {
        AchievementTab.SetActive(true);
        WalletTab.SetActive(false);
        ChallengesTab.SetActive(false);
    }
    
    public void WalletTabPressed ()
    {
        AchievementTab.SetActive(false);
        WalletTab.SetActive(true);
        ChallengesTab.SetActive(false);

        // The wallet tab always opens on its first sub-panel, with the other two sub-panels
        // hidden.
        AchievementsAndWallets.Instance.UI[0].SetActive(true);
        AchievementsAndWallets.Instance.UI[1].SetActive(false);
        AchievementsAndWallets.Instance.UI[2].SetActive(false);
    }

    public void ChallengesTabPressed ()
    {
        try
        {
            // Today's list is reloaded before the rows are rebuilt, so the tab reflects the latest
            // data.
            DailyAchievementsManager.Instance.LoadAllTodaysAchievement();
            
            AchievementTab.SetActive(false);
            WalletTab.SetActive(false);
            ChallengesTab.SetActive(true);
            
            // Same clear-and-rebuild pattern as WalletPressed, but for ChallengeRowManager rows
            // and with no points total.
            UnityEngine.Object[] RowsChallengeDestroy = GameObject.FindObjectsOfType(typeof(ChallengeRowManager));
            
            foreach (ChallengeRowManager EachRow in RowsChallengeDestroy)
            {
                Destroy(EachRow.gameObject);
            }
            
            foreach (DailyAchievement Achievements in DailyAchievementsManager.Instance.AllTodayAchievements)
            {
                GameObject RowInstantiate = Instantiate(ChallengeRow) as GameObject;
                ChallengeRowManager RowChallengeManager = RowInstantiate.GetComponent<ChallengeRowManager>();
                
                RowChallengeManager.Message.text = Achievements.Message.Trim();
                RowChallengeManager.Points.text = Achievements.WalletPoints.ToString();
                RowChallengeManager.AchDate.text = Achievements.DateOfAchievement.ToString().Replace("00:00:00", string.Empty);
                
                RowInstantiate.transform.SetParent(ChallengeContentPanel.transform);
                RowInstantiate.transform.localScale = Vector3.one;
            }
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    public Text DisplayText;
    private int TickerCount = 0;

    void StatisticsBackPressed() 
    {
        try 
        {
            StatisticScreen.SetActive(false);
            if (StatisticsFromEndScreen)
            {
                GameOverScreen.SetActive(true);
                GameOverScreen.GetComponent<AudioSource>().Play();
            }
            // State becomes GameOverScreen on either path, even when the game-over screen was not
            // re-shown.
            CurrentScreenState = ScreenState.GameOverScreen;
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Shows the landing screen for 5 seconds, then switches to game type selection. The try starts
    /// after the wait because a yield cannot sit inside a try that has a catch.
    /// </summary>
    private IEnumerator hideRajniScreen() 
    {
        yield return new WaitForSeconds (5f);
        try 
        {
            LandingScreen.SetActive(false);
            CurrentScreenState = ScreenState.GameTypeSelectionScreen;
            GameTypeSelectionScreen.SetActive(true);
            GameSelectionAnimator.SetInteger("Action", 0);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Opens match selection. In daily mode with a pending challenge, it picks the challenge's
    /// wicket count and shows its message; otherwise it plays the plain show animation.
    /// </summary>
    private void showMatchSelectionScreen() 
    {
        try 
        {
            CurrentScreenState = ScreenState.MatchSelectionScreen;
            MatchSelectionScreen.SetActive(true);
            
            // Both the feature switch and the current mode must be on. Normal and league play skip
            // the challenge loading entirely.
            if (DailyAchievementsManager.Instance.DailyChallengeEnabled && GameManager.Instance.GameModeDailyChallenge)
            {
                DailyAchievementsManager.Instance.LoadTodaysAchievement();
                
                if (DailyAchievementsManager.Instance.TodayAchievementDone == false) 
                {
                    // Wickets 1, 3 and 5 map directly. 0 and -1 fall back to a three-wicket match.
                    // Any other value leaves the previous CurrentMatchForDaily in place.
                    switch (DailyAchievementsManager.Instance.TodaysAchievement.Wickets) 
                    {
                        case 1:
                            CurrentMatchForDaily = MatchForDaily.OneWicket;
                            break;

                        case 3:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;
                            
                        case 5:
                            CurrentMatchForDaily = MatchForDaily.FiveWicket;
                            break;
                            
                        case 0:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;

                        case -1:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;
                    }
                    
                    CreateDailyChallengeMessage();
                    // Action 4 shows the screen together with the daily challenge message built
                    // just above.
                    MatchSelectionAnimator.SetInteger("Action",4);
                    }
                else
                {
                    // When today's challenge is already done, the screen opens normally and a
                    // toast says so.
                    MatchSelectionAnimator.SetInteger("Action",0);
                    Instance.ToastMessage.text = "No challenges left for today.";
                    Instance.ShowToastMessage();
                }
            } 
            else 
            {
                MatchSelectionAnimator.SetInteger("Action",0);
            }
        }
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Splits the challenge text plus its reward suffix into two display lines, at most seven words
    /// on the first.
    /// </summary>
    private void CreateDailyChallengeMessage () 
    {
        // For example, "Hit 5 sixes in a match" with 20 points becomes ten words: "Hit 5 sixes in
        // a match -" on the first line and "Reward 20 Pts" on the second.
        string [] Parts = (DailyAchievementsManager.Instance.TodaysAchievement.Message + " - Reward " + DailyAchievementsManager.Instance.TodaysAchievement.WalletPoints.ToString () + " Pts").Split(' ');
        // With seven words or fewer, the first line gets the bare message and the second line is
        // cleared.
        if (Parts.Length > 7) 
        {
            for (int i = 0; i < 7; i++) 
            {
                if (i == 0)
                {
                    DailyMessageTextPart1.text = Parts [i];
                }
                else
                {
                    DailyMessageTextPart1.text = DailyMessageTextPart1.text + " " + Parts [i];
                }
            }

            for (int i = 7; i < Parts.Length; i++) 
            {
                if (i == 7)
                {
                    DailyMessageTextPart2.text = Parts [i];
                }
                else
                {
                    DailyMessageTextPart2.text = DailyMessageTextPart2.text + " " + Parts [i];
                }
            }
        } 
        else 
        {
            DailyMessageTextPart1.text = DailyAchievementsManager.Instance.TodaysAchievement.Message;
            DailyMessageTextPart2.text = string.Empty;
        }
    }

    /// <summary>
    /// Entry point for the end of a match. The work runs in a coroutine so the final ball can
    /// finish on screen first.
    /// </summary>
    public void ShowGameOverMenu() 
    {
        try 
        {
            StartCoroutine(showGameOverScreen());
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    private IEnumerator showGameOverScreen() 
    {
        // The 2-second delay lets the last delivery play out, then the in-game HUD is animated
        // away. The extra 0.27 s lets that exit start before the game-over screen appears.
        yield return new WaitForSeconds(2f);

        InGameAnimator.SetInteger ("Action", 2);
        CurrentScreenState = ScreenState.GameOverScreen;

        yield return new WaitForSeconds(0.27f);
        
        try 
        {
            GameOverScore.text = GameManager.Instance.Runs.ToString();
            
            // Scores under 10 always get sprite 0. For example, 9 runs shows sprite 0, while 10
            // runs picks from index 1 up to Length-1 (the integer Random.Range excludes its upper
            // bound).
            if (GameManager.Instance.Runs < 10) 
            {
                GameOverMessageRenderer.sprite = GameOverMessageSprite[0];
            } 
            else 
            {
                GameOverMessageRenderer.sprite = GameOverMessageSprite[UnityEngine.Random.Range(1, GameOverMessageSprite.Length)];
            }
            
            GameOverScreen.SetActive(true);

            // The non-league team gets the plain game-over layout. League teams first have their
            // bar charts filled and use the Action 2 layout.
            if (GameManager.Instance.CurrentTeam == Team.TeamRajni) 
            {
                GameOverAnimator.SetInteger("Action", 1);
            }
            else 
            {
                DisplayLeagueSectionScores();
                GameOverAnimator.SetInteger("Action", 2);
            }
            
            InGameScreen.SetActive(false);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Refreshes the run total, this match's per-shot counts and, when daily challenges are
    /// enabled, today's running totals including this match.
    /// </summary>
    public void DisplayRunsAndSuperBall() 
    {
        RunsText.text = GameManager.Instance.Runs.ToString();

        // Counts of zero are blanked instead of showing "0", so only the shot types actually hit
        // appear.
        if (GameManager.Instance.OneHitCount > 0)
        {
            HitCounts[0].text = GameManager.Instance.OneHitCount.ToString();
        }
        else
        {
            HitCounts[0].text = string.Empty;
        }
        if (GameManager.Instance.TwoHitCount > 0)
        {
            HitCounts[1].text = GameManager.Instance.TwoHitCount.ToString();
        }
        else
        {
            HitCounts[1].text = string.Empty;
        }
        if (GameManager.Instance.ThreeHitCount > 0)
        {
            HitCounts[2].text = GameManager.Instance.ThreeHitCount.ToString();
        }
        else
        {
            HitCounts[2].text = string.Empty;
        }
        if (GameManager.Instance.FourHitCount > 0)
        {
            HitCounts[3].text = GameManager.Instance.FourHitCount.ToString();
        }
        else
        {
            HitCounts[3].text = string.Empty;
        }
        if (GameManager.Instance.SixHitCount > 0)
        {
            HitCounts[4].text = GameManager.Instance.SixHitCount.ToString();
        }
        else
        {
            HitCounts[4].text = string.Empty;
        }
        

        // Today's total is the stored daily count plus this match's count. For example, 4 earlier
        // singles and 3 now give 7, written to both index 0 and index 9.
        if (DailyAchievementsManager.Instance.Todays1 + GameManager.Instance.OneHitCount > 0 && DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            DaysHitCounts[0].text = (DailyAchievementsManager.Instance.Todays1 + GameManager.Instance.OneHitCount).ToString();

            DaysHitCounts[9].text = (DailyAchievementsManager.Instance.Todays1 + GameManager.Instance.OneHitCount).ToString();
        } 
        else
        {
            DaysHitCounts[0].text = string.Empty;

            // The mirror labels 9–13 show "0" where labels 0–4 are blanked, including when daily
            // challenges are disabled.
            DaysHitCounts[9].text = "0";
        }

        if (DailyAchievementsManager.Instance.Todays2 + GameManager.Instance.TwoHitCount > 0 && DailyAchievementsManager.Instance.DailyChallengeEnabled) 
        {
            DaysHitCounts[1].text = (DailyAchievementsManager.Instance.Todays2 + GameManager.Instance.TwoHitCount).ToString();
            DaysHitCounts[10].text = (DailyAchievementsManager.Instance.Todays2 + GameManager.Instance.TwoHitCount).ToString();
        } 
        else
        {
            DaysHitCounts[1].text = string.Empty;

            DaysHitCounts[10].text = "0";
        }
        
        if (DailyAchievementsManager.Instance.Todays3 + GameManager.Instance.ThreeHitCount > 0 && DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            DaysHitCounts[2].text = (DailyAchievementsManager.Instance.Todays3 + GameManager.Instance.ThreeHitCount).ToString();
            DaysHitCounts[11].text = (DailyAchievementsManager.Instance.Todays3 + GameManager.Instance.ThreeHitCount).ToString();
        } 
        else
        {
            DaysHitCounts[2].text = string.Empty;

            DaysHitCounts[11].text = "0";
        }

        if (DailyAchievementsManager.Instance.Todays4 + GameManager.Instance.FourHitCount > 0 && DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            DaysHitCounts[3].text = (DailyAchievementsManager.Instance.Todays4 + GameManager.Instance.FourHitCount).ToString();
            DaysHitCounts[12].text = (DailyAchievementsManager.Instance.Todays4 + GameManager.Instance.FourHitCount).ToString();
        } 
        else
        {
            DaysHitCounts[3].text = string.Empty;

            DaysHitCounts[12].text = "0";
        }
        
        if (DailyAchievementsManager.Instance.Todays6 + GameManager.Instance.SixHitCount > 0 && DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            DaysHitCounts[4].text = (DailyAchievementsManager.Instance.Todays6 + GameManager.Instance.SixHitCount).ToString();
            DaysHitCounts[13].text = (DailyAchievementsManager.Instance.Todays6 + GameManager.Instance.SixHitCount).ToString();
        } 
        else
        {
            DaysHitCounts[4].text = string.Empty;

            DaysHitCounts[13].text = "0";
        }

        if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
        {
            // Local copies are changed so this match's milestone is shown without altering
            // DailyAchievementsManager's stored counts.
            int Todays50 = DailyAchievementsManager.Instance.Todays50, Todays100 = DailyAchievementsManager.Instance.Todays100, Todays200 = DailyAchievementsManager.Instance.Todays200;

            // The ranges do not overlap, so a match counts toward at most one milestone. For
            // example, 120 runs adds 1 to the 100 count only; 49 runs adds nothing.
            if (GameManager.Instance.Runs >= 50 && GameManager.Instance.Runs < 100)
            {
                Todays50++;
            }
            else if (GameManager.Instance.Runs >= 100 && GameManager.Instance.Runs < 200)
            {
                Todays100++;
            }
            else if (GameManager.Instance.Runs >= 200)
            {
                Todays200++;
            }

            // Today's runs are the stored daily total plus this match. For example, 300 earlier
            // and 45 now show 345.
            int TotalTodaysRuns = DailyAchievementsManager.Instance.TodaysRuns + GameManager.Instance.Runs;
            
            DaysHitCounts[5].text = TotalTodaysRuns.ToString();
            DaysHitCounts[6].text = Todays50.ToString();
            DaysHitCounts[7].text = Todays100.ToString();
            DaysHitCounts[8].text = Todays200.ToString();

        }

    }
    
    public void DisplayWickets() 
    {
        WicketsText.text = GameManager.Instance.Wickets.ToString();
    }

    /// <summary>
    /// Converts balls into cricket overs notation. For example, 14 balls gives 14 / 6 = 2 overs and
    /// 14 % 6 = 2 balls, shown as "2.2".
    /// </summary>
    public void DisplayOvers() 
    {
        try 
        {
            int balls = GameManager.Instance.BallsBowled % 6;
            int overs = GameManager.Instance.BallsBowled / 6;
            OversText.text = overs.ToString() + "." + balls.ToString();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    public void HideSuperBall() {}
    /// <summary>
    /// Starts a one-wicket match. Wickets is set before StartGame, and the match selection screen
    /// is hidden 0.75 s later by hideMatchSelection.
    /// </summary>
    public void Wicket1OptionTapped() 
    {
        try 
        {
            GoogleAnalytics.Instance.LogScreen("Game Started for 1 Wicket Match : " + GameManager.Instance.FBID);
            GameManager.Instance.CurrentMatch = Match.OneWicket;
            GameManager.Instance.Wickets = 1;
            GameManager.Instance.StartGame();
            StartCoroutine(hideMatchSelection());
            
            // Same animator choice as the menu transitions: Action 3 while a daily challenge is
            // pending, otherwise Action 1.
            if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
            {
                if (DailyAchievementsManager.Instance.TodayAchievementDone == false)
                {
                    MatchSelectionAnimator.SetInteger("Action", 3);
                }
                else 
                {
                    MatchSelectionAnimator.SetInteger("Action", 1);
                }
            }
            else
            {
                MatchSelectionAnimator.SetInteger("Action", 1);
            }
            
            // Best scores are stored separately per wicket count, so the key 1 must match the one
            // used wherever the best score is saved.
            GameManager.Instance.BestScore = SaveManager.GetBestScore(1);
            BestText.text = GameManager.Instance.BestScore.ToString();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }
    
    /// <summary>
    /// Three-wicket version of Wicket1OptionTapped. The only difference is the match value, the
    /// wicket count and the best-score key 3.
    /// </summary>
    public void Wicket3OptionTapped() 
    {
        try 
        {
            GoogleAnalytics.Instance.LogScreen("Game Started for 3 Wicket Match : " + GameManager.Instance.FBID);
            GameManager.Instance.CurrentMatch = Match.ThreeWicket;
            GameManager.Instance.Wickets = 3;
            GameManager.Instance.StartGame();
            StartCoroutine(hideMatchSelection());
            
            if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
            {
                if (DailyAchievementsManager.Instance.TodayAchievementDone == false)
                {
                    MatchSelectionAnimator.SetInteger("Action", 3);
                }
                else 
                {
                    MatchSelectionAnimator.SetInteger("Action", 1);
                }
            }
            else
            {
                MatchSelectionAnimator.SetInteger("Action", 1);
            }
            
            GameManager.Instance.BestScore = SaveManager.GetBestScore(3);
            BestText.text = GameManager.Instance.BestScore.ToString();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Five-wicket version. Unlike the other two, any exception here is swallowed without being
    /// logged.
    /// </summary>
    public void Wicket5OptionTapped () 
    {
        try 
        {
            GoogleAnalytics.Instance.LogScreen("Game Started for 5 Wicket Match : " + GameManager.Instance.FBID);
            GameManager.Instance.CurrentMatch = Match.FiveWicket;
            GameManager.Instance.Wickets = 5;
            GameManager.Instance.StartGame();
            StartCoroutine(hideMatchSelection());
            
            if (DailyAchievementsManager.Instance.DailyChallengeEnabled)
            {
                if (DailyAchievementsManager.Instance.TodayAchievementDone == false)
                {
                    MatchSelectionAnimator.SetInteger("Action", 3);
                }
                else 
                {
                    MatchSelectionAnimator.SetInteger("Action", 1);
                }
            }
            else
            {
                MatchSelectionAnimator.SetInteger("Action", 1);
            }

            GameManager.Instance.BestScore = SaveManager.GetBestScore(5);
            BestText.text = GameManager.Instance.BestScore.ToString();
        } 
        catch (Exception) 
        {
        }
    }

    /// <summary>
    /// After the selection screen's hide animation, it goes straight into play on a replay. On a
    /// first start it shows the instruction screen first.
    /// </summary>
    private IEnumerator hideMatchSelection()
    {
        yield return new WaitForSeconds(0.75f);
        try 
        {
            MatchSelectionScreen.SetActive(false);
            
            // GameManager's PlayAgainTapped flag is set by PlayAgainTapped here. While it is
            // false, the 4-second instruction screen comes before the in-game HUD.
            if (GameManager.Instance.PlayAgainTapped) 
            {
                CurrentScreenState = ScreenState.InGameScreen;
                InGameScreen.SetActive(true);
                InGameAnimator.SetInteger("Action", 1);
            } 
            else 
            {                
                InstructionScreen.SetActive(true);
                StartCoroutine(hideInstructionScreen());
            }
            
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Holds the instructions for 4 seconds, then opens the in-game HUD and marks play as started.
    /// </summary>
    private IEnumerator hideInstructionScreen () 
    {
        yield return new WaitForSeconds (4f);
        try 
        {
            InstructionScreen.SetActive(false);
            CurrentScreenState = ScreenState.InGameScreen;
            InGameScreen.SetActive(true);
            InGameAnimator.SetInteger("Action", 1);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Reopens match selection for another game. Setting PlayAgainTapped first makes the next match
    /// skip the instruction screen.
    /// </summary>
    public void PlayAgainTapped() 
    {
        try 
        {
            GameManager.Instance.PlayAgainTapped = true;
            CurrentScreenState = ScreenState.MatchSelectionScreen;
            MatchSelectionScreen.SetActive(true);
            
            // Repeats showMatchSelectionScreen's daily-challenge logic, so that a replay in daily
            // mode picks up today's challenge again.
            if (DailyAchievementsManager.Instance.DailyChallengeEnabled && GameManager.Instance.GameModeDailyChallenge)
            {
                DailyAchievementsManager.Instance.LoadTodaysAchievement();
                
                if (DailyAchievementsManager.Instance.TodayAchievementDone == false) 
                {
                    switch (DailyAchievementsManager.Instance.TodaysAchievement.Wickets) 
                    {
                        case 1:
                            CurrentMatchForDaily = MatchForDaily.OneWicket;
                            break;
                        case 3:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;
                        case 5:
                            CurrentMatchForDaily = MatchForDaily.FiveWicket;
                            break;
                        
                        case 0:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;
                        
                        case -1:
                            CurrentMatchForDaily = MatchForDaily.ThreeWicket;
                            break;
                    }
                    
                    CreateDailyChallengeMessage();
                    MatchSelectionAnimator.SetInteger("Action",4);
                }
                else
                {
                    MatchSelectionAnimator.SetInteger("Action",0);
                    Instance.ToastMessage.text = "No challenges left for today.";
                    Instance.ShowToastMessage();
                }
            } 
            else 
            {
                MatchSelectionAnimator.SetInteger("Action",0);
            }
            GameOverScreen.SetActive(false);
            // The ball is reset after the screens are switched, so the next match starts from its
            // initial ball state.
            BallManager.Instance.ResetBall();
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }     
    }

    /// <summary>
    /// Shows a popup message during play. ShowDailyText controls whether the daily-challenge
    /// caption appears with it.
    /// </summary>
    public void ShowInGameMessages(string message, bool ShowDailyText) 
    {
        try 
        {
            DailyChallengeText.SetActive (ShowDailyText);

            // Turning the object off and on again re-enables it on every call, even when a
            // previous message is still showing.
            MessageScreen.SetActive(false);
            MessageScreen.SetActive(true);
            createInGameMessage(message);
            MessageAnimator.SetInteger("Action", 1);
            
            
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    void createInGameMessage (string messageValue)
    {
        string [] Parts = (messageValue).Split(' ');
        // Unused lines are cleared in both branches, so text from the previous message never
        // lingers.
        if (Parts.Length > 6) 
        {
            MessageText[0].text = string.Empty;
            MessageText[1].text = string.Empty;
            MessageText[2].text = string.Empty;

            for (int i = 0; i < 6; i++) 
            {
                if (i == 0)
                {
                    MessageText[1].text = Parts [i];
                }
                else
                {
                    MessageText[1].text = MessageText[1].text + " " + Parts [i];
                }
            }

            for (int i = 6; i < Parts.Length; i++) 
            {
                if (i == 6)
                {
                    MessageText[2].text = Parts [i];
                }
                else
                {
                    MessageText[2].text = MessageText[2].text + " " + Parts [i];
                }
            }
        } 
        else 
        {
            MessageText[0].text = messageValue;
            MessageText[1].text = string.Empty;
            MessageText[2].text = string.Empty;
        }

    }

    public void HideDailyMessages() {
        try 
        {
            MessageDailyAnimator.SetInteger("Action", 2);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Plays the crowd animation given by AnimationValue, and StopPeopleAnimation returns it to 0
    /// after 2 seconds.
    /// </summary>
    public void StartPeopleAnimation(int AnimationValue) {
        try 
        {
            PeopleAnimator.SetInteger ("Action", AnimationValue);
            StartCoroutine(StopPeopleAnimation());
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    IEnumerator StopPeopleAnimation() 
    {
        yield return new WaitForSeconds(2f);
        
        try 
        {
            PeopleAnimator.SetInteger("Action", 0);
        } 
        catch (Exception ex) 
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Plays the blood effect with Action 1 and resets it to 0 after 1 second.
    /// </summary>
    public void StartBloodAnimation () 
    {
        BloodAnimator.SetInteger ("Action", 1);
        StartCoroutine (stopBloodAnimation ());
    }
    
    IEnumerator stopBloodAnimation() 
    {
        yield return new WaitForSeconds (1f);
        BloodAnimator.SetInteger ("Action", 0);
    }

    /// <summary>
    /// Fills the league game-over panel: eight all-time team totals, eight of today's totals, the
    /// player's scores, and two bar charts scaled against the highest total in each group.
    /// </summary>
    public void DisplayLeagueSectionScores ()
    {
        try
        {
            //Fill Individual Team Scores

            int TeamsScore = 0, TodaysTeamsScore = 0;
            // Array order (Chennai through Hyderabad) is fixed and must match the order of
            // LeagueTeamScores 0–7 and 11–18 and of LeagueTeamBars.
            int[] LeagueTeamScore = new int[8];
            int[] TodaysLeagueTeamScore = new int[8];

            LeagueTeamScore[0] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamChennai.ToString());
            LeagueTeamScore[1] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamMumbai.ToString());
            LeagueTeamScore[2] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamBangalore.ToString());
            LeagueTeamScore[3] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamDelhi.ToString());
            LeagueTeamScore[4] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamKolkata.ToString());
            LeagueTeamScore[5] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamPunjab.ToString());
            LeagueTeamScore[6] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamRajasthan.ToString());
            LeagueTeamScore[7] = GlobalDataManager.Instance.GetGlobalTotal(Team.TeamHyderabad.ToString());


            // Today's totals are looked up under the same team keys with a "Todays" prefix.
            TodaysLeagueTeamScore[0] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamChennai.ToString());
            TodaysLeagueTeamScore[1] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamMumbai.ToString());
            TodaysLeagueTeamScore[2] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamBangalore.ToString());
            TodaysLeagueTeamScore[3] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamDelhi.ToString());
            TodaysLeagueTeamScore[4] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamKolkata.ToString());
            TodaysLeagueTeamScore[5] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamPunjab.ToString());
            TodaysLeagueTeamScore[6] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamRajasthan.ToString());
            TodaysLeagueTeamScore[7] = GlobalDataManager.Instance.GetGlobalTotal("Todays" + Team.TeamHyderabad.ToString());

            // Finds the highest total so each bar can be scaled as a fraction of it.
            foreach (int TeamScore in LeagueTeamScore)
            {
                if (TeamsScore < TeamScore) 
                {
                    TeamsScore = TeamScore;
                }
            }

            // If every team is at zero, the divisor becomes 1, which keeps the bar scale at 0
            // instead of dividing by zero.
            if (TeamsScore == 0) 
            {
                TeamsScore = 1;
            }
            
            foreach (int TeamScore in TodaysLeagueTeamScore)
            {
                if (TodaysTeamsScore < TeamScore) 
                {
                    TodaysTeamsScore = TeamScore;
                }
            }
            
            if (TodaysTeamsScore == 0) 
            {
                TodaysTeamsScore = 1;
            }

            LeagueTeamScores[0].text = LeagueTeamScore[0].ToString();
            LeagueTeamScores[1].text = LeagueTeamScore[1].ToString();
            LeagueTeamScores[2].text = LeagueTeamScore[2].ToString();
            LeagueTeamScores[3].text = LeagueTeamScore[3].ToString();
            LeagueTeamScores[4].text = LeagueTeamScore[4].ToString();
            LeagueTeamScores[5].text = LeagueTeamScore[5].ToString();
            LeagueTeamScores[6].text = LeagueTeamScore[6].ToString();
            LeagueTeamScores[7].text = LeagueTeamScore[7].ToString();
            // Index 8 shows this match's runs, and index 9 the player's own total for the current
            // team from GlobalDataManager.GetTotal.
            LeagueTeamScores[8].text = GameManager.Instance.Runs.ToString();
            LeagueTeamScores[9].text = GlobalDataManager.Instance.GetTotal(GameManager.Instance.CurrentTeam.ToString()).ToString();
            // For example, TeamMumbai becomes "Your Score for Mumbai".
            LeagueTeamScores[10].text = "Your Score for " + GameManager.Instance.CurrentTeam.ToString().Replace("Team", string.Empty);

            LeagueTeamScores[11].text = TodaysLeagueTeamScore[0].ToString();
            LeagueTeamScores[12].text = TodaysLeagueTeamScore[1].ToString();
            LeagueTeamScores[13].text = TodaysLeagueTeamScore[2].ToString();
            LeagueTeamScores[14].text = TodaysLeagueTeamScore[3].ToString();
            LeagueTeamScores[15].text = TodaysLeagueTeamScore[4].ToString();
            LeagueTeamScores[16].text = TodaysLeagueTeamScore[5].ToString();
            LeagueTeamScores[17].text = TodaysLeagueTeamScore[6].ToString();
            LeagueTeamScores[18].text = TodaysLeagueTeamScore[7].ToString();

            // Only the x scale changes, so each bar's length is proportional to its score. For
            // example, 40 against a top score of 80 gives 0.5, and the top team gets 1.
            LeagueTeamBars[0].transform.localScale = new Vector3 ((float)LeagueTeamScore[0] / (float)TeamsScore , LeagueTeamBars[0].transform.localScale.y, LeagueTeamBars[0].transform.localScale.z);
            LeagueTeamBars[1].transform.localScale = new Vector3 ((float)LeagueTeamScore[1] / (float)TeamsScore , LeagueTeamBars[1].transform.localScale.y, LeagueTeamBars[1].transform.localScale.z);
            LeagueTeamBars[2].transform.localScale = new Vector3 ((float)LeagueTeamScore[2] / (float)TeamsScore , LeagueTeamBars[2].transform.localScale.y, LeagueTeamBars[2].transform.localScale.z);
            LeagueTeamBars[3].transform.localScale = new Vector3 ((float)LeagueTeamScore[3] / (float)TeamsScore , LeagueTeamBars[3].transform.localScale.y, LeagueTeamBars[3].transform.localScale.z);
            LeagueTeamBars[4].transform.localScale = new Vector3 ((float)LeagueTeamScore[4] / (float)TeamsScore , LeagueTeamBars[4].transform.localScale.y, LeagueTeamBars[4].transform.localScale.z);
            LeagueTeamBars[5].transform.localScale = new Vector3 ((float)LeagueTeamScore[5] / (float)TeamsScore , LeagueTeamBars[5].transform.localScale.y, LeagueTeamBars[5].transform.localScale.z);
            LeagueTeamBars[6].transform.localScale = new Vector3 ((float)LeagueTeamScore[6] / (float)TeamsScore , LeagueTeamBars[6].transform.localScale.y, LeagueTeamBars[6].transform.localScale.z);
            LeagueTeamBars[7].transform.localScale = new Vector3 ((float)LeagueTeamScore[7] / (float)TeamsScore , LeagueTeamBars[7].transform.localScale.y, LeagueTeamBars[7].transform.localScale.z);

            // Today's bars are scaled against today's highest total, independently of the all-time
            // bars.
            LeagueTeamBars[8].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[0] / (float)TodaysTeamsScore , LeagueTeamBars[8].transform.localScale.y, LeagueTeamBars[8].transform.localScale.z);
            LeagueTeamBars[9].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[1] / (float)TodaysTeamsScore , LeagueTeamBars[9].transform.localScale.y, LeagueTeamBars[9].transform.localScale.z);
            LeagueTeamBars[10].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[2] / (float)TodaysTeamsScore , LeagueTeamBars[10].transform.localScale.y, LeagueTeamBars[10].transform.localScale.z);
            LeagueTeamBars[11].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[3] / (float)TodaysTeamsScore , LeagueTeamBars[11].transform.localScale.y, LeagueTeamBars[11].transform.localScale.z);
            LeagueTeamBars[12].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[4] / (float)TodaysTeamsScore , LeagueTeamBars[12].transform.localScale.y, LeagueTeamBars[12].transform.localScale.z);
            LeagueTeamBars[13].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[5] / (float)TodaysTeamsScore , LeagueTeamBars[13].transform.localScale.y, LeagueTeamBars[13].transform.localScale.z);
            LeagueTeamBars[14].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[6] / (float)TodaysTeamsScore , LeagueTeamBars[14].transform.localScale.y, LeagueTeamBars[14].transform.localScale.z);
            LeagueTeamBars[15].transform.localScale = new Vector3 ((float)TodaysLeagueTeamScore[7] / (float)TodaysTeamsScore , LeagueTeamBars[15].transform.localScale.y, LeagueTeamBars[15].transform.localScale.z);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    
    /// <summary>
    /// Applies the background for CurrentTeam and, for league teams, shows the team name with the
    /// "Team" prefix removed.
    /// </summary>
    void setBackground () 
    {
        // The enum value is used directly as the sprite index, so Backgrounds needs one entry per
        // Team value.
        BackgroundRenderer.sprite = Backgrounds [(int)GameManager.Instance.CurrentTeam];
        if (GameManager.Instance.CurrentTeam != Team.TeamRajni)
        {
            TeamName.text = GameManager.Instance.CurrentTeam.ToString().Replace("Team", string.Empty);
        }
    }

    /// <summary>
    /// Callers set ToastMessage.text first. The toast hides itself 2.5 seconds after each call.
    /// </summary>
    public void ShowToastMessage()
    {
        Toast.SetActive(true);
        StartCoroutine(hideToastMessage());
    }

    private IEnumerator hideToastMessage()
    {
        yield return new WaitForSeconds(2.5f);
        Toast.SetActive(false);
    }

    /// <summary>
    /// Sends locally earned but unsynced wallet points. For example, 150 stored points minus 100
    /// last synced sends 50.
    /// </summary>
    public void SyncDataTapped ()
    {
        var Balance = SaveManager.GetWalletPoints() - SaveManager.GetLastWalletPoints();
        
        // The checks run in a fixed order: nothing to send, then offline, then wallet still
        // loading. Only the first failing check's toast is shown.
        if (Balance <= 0)
        {
            Instance.ToastMessage.text = "No data to sync";
            Instance.ShowToastMessage();
            return;
        }
            
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Instance.ToastMessage.text = "Unable to proceed, Check your internet connection";
            Instance.ShowToastMessage();
            return;
        }

        if (AchievementsAndWallets.Instance.LoadingWallet.activeSelf)
        {
            Instance.ToastMessage.text = "Please wait wallet is loading.";
            Instance.ShowToastMessage();
            return;
        }

        // Flags the upload as user-initiated before sending the unsynced difference for the
        // current user's ID.
        AchievementsAndWallets.Instance.UserTappedRedeem = true;

        AchievementsAndWallets.MyWallet.SetPointsEarnedForId (GameManager.Instance.FBID, SaveManager.GetWalletPoints() - SaveManager.GetLastWalletPoints());
    }
    /// <summary>
    /// Tap state shared between frames: the last raycast result, the world-space tap point, and the
    /// transform pressed on mouse-down that the matching mouse-up acts on.
    /// </summary>
    RaycastHit2D hit;
    Vector3 inputPos;
    Transform buttonTapped;
}
