/*
 * Runs one match of a batting game, keeping score, wickets, shot streaks, milestone flags and the
 * super-ball meter, and moving the match through start, pause, wicket loss and end. StartGame
 * clears the per-match state, spawns the batter for CurrentTeam and starts pitching after a delay.
 * IncreaseScore takes the runs of each shot, and ReduceWicketCheckGameOver removes a wicket. When
 * wickets reach zero, waitAndEndGame calls EndGame after a pause to save totals and best scores
 * and post to the leaderboard. After every wicket in daily-challenge mode, the match counters,
 * plus the day's stored totals, are checked against today's target. Other scripts reach the object
 * through Instance, and most methods catch exceptions, log the message and skip the rest of that
 * block.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Counts how many GameManager components have run Start; only the first one to start claims
    /// myInstance.
    /// </summary>
    static int instances;
    /// <summary>
    /// Wickets still in hand; ReduceWicketCheckGameOver counts it down and ends the match at 0.
    /// StartGame does not set it, and IncreaseScore compares it with 3 or 5 to tell whether no
    /// wicket has fallen.
    /// </summary>
    public int Wickets;
    public int Runs; 
    /// <summary>
    /// Runs collected toward the next super ball; it grows only while IsSuperBall is false and goes
    /// back to 0 when it reaches SuperBallRandomRun.
    /// </summary>
    public int SuperBallRunCount;
    /// <summary>
    /// Threshold for the super ball. StartGame sets it to 10 for the first one of each match, and
    /// each later one gets a random 15 to 24, because the int overload of Random.Range excludes its
    /// upper bound.
    /// </summary>
    public int SuperBallRandomRun=15;   
    /// <summary>
    /// Balls faced this match; this class resets it and reads it for the "fastest" flags and the
    /// overs-based daily challenges, but never increases it.
    /// </summary>
    public int BallsBowled;
    /// <summary>
    /// Per-match shot tallies; StartGame resets them and EndGame and the daily checks read them,
    /// but this class does not increment them.
    /// </summary>
    public int SixHitCount;
    public int FourHitCount;
    public int ThreeHitCount;
    public int TwoHitCount;
    public int OneHitCount;
    /// <summary>
    /// Best score that IncreaseScore compares against; a value of 0 suppresses the new-high-score
    /// message.
    /// </summary>
    public int BestScore; 
    /// <summary>
    /// Consecutive-shot streaks kept by IncreaseScore; a scoring shot of one value resets the
    /// others, while a value with no case there, such as 0, leaves all of them unchanged.
    /// </summary>
    int sixInRowCount;
    int fourInRowCount;
    int threeInRowCount;
    int twoInRowCount;
    /// <summary>
    /// Wickets lost while Runs was still 0 in this match; EndGame adds it to the totals.
    /// </summary>
    int duckCount;
    /// <summary>
    /// Reloaded from SaveManager at every StartGame and shown in the GUI text.
    /// </summary>
    public int SuperBallCount;
    /// <summary>
    /// Id used for wallet reporting and analytics when a daily challenge completes; it starts
    /// empty.
    /// </summary>
    public string FBID=string.Empty;

    /// <summary>
    /// The batter spawned by setPlayer; EndGame and PauseRestartGame destroy it.
    /// </summary>
    GameObject Player;
    /// <summary>
    /// Batter prefabs indexed by the integer value of the Team enum, so their order must follow
    /// Team.
    /// </summary>
    public GameObject[] Players;
    public GameObject Stumps;
    public GameObject Ball;
    public Match CurrentMatch;
    public Team CurrentTeam;
    public bool TeamMode;
    /// <summary>
    /// Set when the super-ball meter fills; while true, runs do not feed SuperBallRunCount. A
    /// wicket or StartGame clears it and hides the fireball.
    /// </summary>
    public bool IsSuperBall;
    /// <summary>
    /// When true, StartGame activates the ball at once instead of after 4 seconds.
    /// </summary>
    public bool PlayAgainTapped;

    /// <summary>
    /// Per-match milestone flags; IncreaseScore sets them and StartGame clears them. They are
    /// public for use outside this class.
    /// </summary>
    public bool nelsonScored=false;
    public bool doubleCenturyScored=false;
    public bool fastest50Scored=false;
    public bool fastest100Scored=false;
    public bool fastest500Scored=false;
    public bool fastest1000Scored=false;
    public bool fastest5000Scored=false;
    public bool noWickets50=false;
    public bool noWickets100=false;
    public bool noWickets500=false;
    public bool noWickets1000=false;
    
    public bool threeSixInRowScored=false;
    public bool sixSixInRowScored=false;
    public bool threeFourInRowScored=false;
    public bool sixFourInRowScored=false;
    public bool sixTwoInRowScored=false;
    public bool sixThreeInRowScored=false;
    /// <summary>
    /// Limits the new-high-score message to one showing per match.
    /// </summary>
    bool BestAchieved=false;
    public bool FastBowler=false;

    /// <summary>
    /// When false, CheckForDailyAchievementCompletion returns at once, so no daily challenge can
    /// complete.
    /// </summary>
    public bool GameModeDailyChallenge=false;    
    public DateTime TodaysDate;
    
    static GameManager myInstance = null;
    /// <summary>
    /// Finds the scene's GameManager on first access if Start has not yet set myInstance, then
    /// returns the cached reference on later calls.
    /// </summary>
    public static GameManager Instance
    {       
        get
        {   
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }  
            return myInstance;
        }
    }

    // Use this for initialization
    void Start()
    {
        try
        {
            // A second GameManager only logs the warning and leaves myInstance on the first, so
            // Instance keeps returning the first one.
            instances++;
            if (instances > 1)
            {                
                Debug.Log("Warning: There are more than one GameManager at the level");
            }
            else
            {
                myInstance = this;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        Debug.Log("TodaysDate "+TodaysDate);
    }

    /// <summary>
    /// Resets every per-match counter and flag, refreshes the GUI, spawns the batter and shows the
    /// stumps, then schedules ball activation. Wickets, BestScore, CurrentMatch and CurrentTeam are
    /// not touched here and keep whatever they hold at the call.
    /// </summary>
    public void StartGame()
    {
        try
        {   
            nelsonScored=false;
            doubleCenturyScored=false;
            fastest50Scored=false;
            fastest100Scored=false;
            fastest500Scored=false;
            fastest1000Scored=false;
            fastest5000Scored=false;
            noWickets50=false;
            noWickets100=false;
            noWickets500=false;
            noWickets1000=false;            
            threeSixInRowScored=false;
            sixSixInRowScored=false;
            threeFourInRowScored=false;
            sixFourInRowScored=false;
            sixTwoInRowScored=false;
            sixThreeInRowScored=false;
            BestAchieved=false;
            FastBowler=false;
            SixHitCount = 0;
            FourHitCount = 0;
            ThreeHitCount = 0;
            TwoHitCount = 0;
            OneHitCount = 0;
            sixInRowCount = 0;
            fourInRowCount = 0;
            threeInRowCount = 0;
            twoInRowCount = 0;
            Runs = 0;
            BallsBowled = 0;
            SuperBallRunCount = 0;
            duckCount = 0;
            // The first super ball of each match needs only 10 runs; later thresholds are random,
            // set in IncreaseScore.
            SuperBallRandomRun = 10;
            SuperBallCount=SaveManager.GetSuperBallCount();
            GUIManager.Instance.SuperBallText.text=SuperBallCount.ToString();
            
            
            // Today's daily data is reset only when the daily challenge is enabled.
            if(DailyAchievementsManager.Instance.DailyChallengeEnabled)
            {
                DailyAchievementsManager.Instance.ResetTodaysData();
            }
            
            GUIManager.Instance.DaysTotalPopup.SetActive(false);
            GUIManager.Instance.DailyChallengeComplPromptGO.SetActive(false);
            GUIManager.Instance.DisplayWickets();
            IsSuperBall = false;
            GUIManager.Instance.FireballInGame.SetActive(false);
            GUIManager.Instance.DisplayRunsAndSuperBall();
            // The screen state must be InGameScreen before activateBall runs, because that
            // coroutine starts pitching only in this state.
            GUIManager.Instance.CurrentScreenState = ScreenState.InGameScreen;
            GUIManager.Instance.OversText.text = "0.0";                    
            // Spawns the batter before the stumps and ball come back, so the ball never pitches
            // without a batter present.
            setPlayer();
            Stumps.SetActive(true);            
            BatManager.Instance.IsSwinging=false;          
            // Play-again skips the 4-second wait. Either way, the coroutine runs after the rest of
            // this method, so the stumps are reset first.
            if(PlayAgainTapped)            {
                StartCoroutine(activateBall(0f));
             }
            else
            {   
               StartCoroutine(activateBall(4f));
            }                                                          
            StumpManager.Instance.ResetStumps();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Destroys every object tagged "Player" so that repeated starts never leave two batters, then
    /// instantiates the prefab for CurrentTeam. A Team value beyond the Players array throws inside
    /// StartGame's try, and the stumps and ball steps there are then skipped.
    /// </summary>
    void setPlayer()
    {
        //Destroy old player 
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject o in objs)
        {
            DestroyObject(o);
        }
        //Instantiate new Player
        Player = Instantiate(Players[(int)CurrentTeam]) as GameObject;
    }

    /// <summary>
    /// Freezes the current delivery. It stops the celebration and duck-reset coroutines, stops
    /// pitching, sleeps the ball's Rigidbody2D and puts the ball back at origPos, then sets the
    /// batter's Action parameter to 11.
    /// </summary>
    public void PauseGame()
    {        
        try
        {           
            BallManager.Instance.StopStopCelebrationRoutine();
            // StopCoroutine with a name only stops coroutines started with the string overload,
            // which is why resetAfterDuckAnimation is started by name. resetAfterShotAnimation is
            // not stopped here.
            StopCoroutine("resetAfterDuckAnimation");
            BallManager.Instance.StopPitching();
            BallManager.Instance.GetComponent<Rigidbody2D>().Sleep();
            BallManager.Instance.transform.position = BallManager.Instance.origPos;
            BatManager.Instance.PlayerAnimator.SetInteger("Action", 11);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Tears the match down as EndGame does, but saves no score or stats.
    /// </summary>
    public void PauseRestartGame()
    {        
        try
        {          
           BallManager.Instance.StopPitching();
           Destroy(Player);
           Stumps.SetActive(false);
           Ball.SetActive(false);            
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Restarts pitching and sets Action back to 0, the same value the reset coroutines use after a
    /// shot or duck animation.
    /// </summary>
    public void ResumeGame()
    {       
        try
        {                       
            BallManager.Instance.StartPitching();
            BatManager.Instance.PlayerAnimator.SetInteger("Action", 0); 
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);          
        }
    }

    /// <summary>
    /// Waits TimeToWait seconds, then enables the ball. It starts pitching only if the game is
    /// still on the in-game screen, so leaving that screen during the wait keeps the ball idle.
    /// </summary>
    private IEnumerator activateBall(float TimeToWait)
    {
        yield return new WaitForSeconds(TimeToWait);
        {
            try
            {   Ball.SetActive(true);
                if (GUIManager.Instance.CurrentScreenState == ScreenState.InGameScreen)
                {
                    BallManager.Instance.StartPitching();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
    }

    /// <summary>
    /// Records the finished match. Per match type, it stores the best score, adds the runs to that
    /// type's total and the wickets lost to "WicketFallen", then posts to the leaderboard. Then it
    /// adds the shared totals and last-match values, team and milestone counts, and saves daily
    /// data. Finally it removes the batter, stumps and ball and unlocks achievements. If
    /// CurrentMatch is none of the three cases, the per-type step is skipped and the rest still
    /// runs.
    /// </summary>
    public void EndGame()
    {
        try
        {
            switch (CurrentMatch)
            {
                case Match.OneWicket:
                    SaveManager.SetBestScore(Runs, 1);
                    GlobalDataManager.Instance.SetTotal("OneWicket", Runs);                   
                    GlobalDataManager.Instance.SetTotal("WicketFallen", 1);
                    GlobalDataManager.Instance.SetLastMatchValue("WicketFallen", 1);

                    // Posts the best score read back from SaveManager for this match type, not
                    // Runs itself.
                    LeaderboardManager.Instance.PostToLeaderboard(LeaderboardManager.Instance.AndroidLeaderBoardOne,SaveManager.GetBestScore(1));
                     GoogleAnalytics.Instance.LogScreen("Game Over for 1 Wicket Match, Score : "+Runs);
                    

                    break;
                case Match.ThreeWicket:
                    SaveManager.SetBestScore(Runs, 3);
                    GlobalDataManager.Instance.SetTotal("ThreeWicket", Runs);                  
                    GlobalDataManager.Instance.SetTotal("WicketFallen", 3);
                    GlobalDataManager.Instance.SetLastMatchValue("WicketFallen", 3);
                    LeaderboardManager.Instance.PostToLeaderboard(LeaderboardManager.Instance.AndroidLeaderBoardThree,SaveManager.GetBestScore(3));
                    GoogleAnalytics.Instance.LogScreen("Game Over for 3 Wicket Match, Score : "+Runs);
                    break;
                case Match.FiveWicket:
                    SaveManager.SetBestScore(Runs, 5);
                    GlobalDataManager.Instance.SetTotal("FiveWicket", Runs);                  
                    GlobalDataManager.Instance.SetTotal("WicketFallen", 5);
                    GlobalDataManager.Instance.SetLastMatchValue("WicketFallen", 5);
                    LeaderboardManager.Instance.PostToLeaderboard(LeaderboardManager.Instance.AndroidLeaderBoardFive,SaveManager.GetBestScore(5));
                    GoogleAnalytics.Instance.LogScreen("Game Over for 5 Wicket Match, Score : "+Runs);
                    break;
            }
            // Each call adds one game, and the counters below add to the running totals, so
            // EndGame must run exactly once per match or the totals are counted twice.
            GlobalDataManager.Instance.SetTotal("GamesPlayed", 1);
            GlobalDataManager.Instance.SetTotal("Duck", duckCount);
            GlobalDataManager.Instance.SetTotal("BallesFaced", BallsBowled);
            GlobalDataManager.Instance.SetTotal("Sixes", SixHitCount);
            GlobalDataManager.Instance.SetTotal("Fours", FourHitCount);
            GlobalDataManager.Instance.SetTotal("Threes", ThreeHitCount);
            GlobalDataManager.Instance.SetTotal("Twos", TwoHitCount);
            GlobalDataManager.Instance.SetTotal("Ones", OneHitCount);

            // Last-match values hold this match's own figures, beside the cumulative totals above.
            GlobalDataManager.Instance.SetLastMatchValue("Duck", duckCount);
            GlobalDataManager.Instance.SetLastMatchValue("BallesFaced", BallsBowled);
            GlobalDataManager.Instance.SetLastMatchValue("Sixes", SixHitCount);
            GlobalDataManager.Instance.SetLastMatchValue("Fours", FourHitCount);
            GlobalDataManager.Instance.SetLastMatchValue("Threes", ThreeHitCount);
            GlobalDataManager.Instance.SetLastMatchValue("Twos", TwoHitCount);
            GlobalDataManager.Instance.SetLastMatchValue("Ones", OneHitCount);
            GlobalDataManager.Instance.SetLastMatchValue("Runs", Runs);
            // Adds Runs to a total keyed by the team enum's name, only for the eight listed teams;
            // any other Team value adds nothing.
            switch (CurrentTeam)
            {
                case Team.TeamChennai:
                case Team.TeamMumbai:
                case Team.TeamBangalore:
                case Team.TeamDelhi:
                case Team.TeamKolkata:
                case Team.TeamPunjab:
                case Team.TeamRajasthan:
                case Team.TeamHyderabad:       GlobalDataManager.Instance.SetTotal(CurrentTeam.ToString(), Runs);
                                          
                    break;
            }

                  // The bands do not overlap, so each match counts in at most one: 75 runs adds a
                  // fifty, 150 a hundred and 230 a double hundred only. 49 adds nothing.
                  if (Instance.Runs >= 50 && Instance.Runs<100)
                    {                       
                        GlobalDataManager.Instance.SetTotal("Fifties", 1);
                    }
                    else if(Instance.Runs >= 100 && Instance.Runs<200)
                    {
                        GlobalDataManager.Instance.SetTotal("Hundreds", 1);
                    }
                    else if (Instance.Runs >= 200)
                    {
                        GlobalDataManager.Instance.SetTotal("DoubleHundreds", 1);
                    }


            
            // Saves the day's data only when the daily challenge is enabled, matching the reset in
            // StartGame.
            if(DailyAchievementsManager.Instance.DailyChallengeEnabled)
            {
                DailyAchievementsManager.Instance.SaveTodaysData();             
            }         
            
            Destroy(Player);            
            Stumps.SetActive(false);            
            Ball.SetActive(false);
            // Runs after the milestone flags of this match are final, since no more runs can be
            // added once the player and ball are gone.
            LeaderboardManager.Instance.UnlockAchivements();
            GlobalDataManager.Instance.PostTargetsData();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }      
    }

    /// <summary>
    /// Shows the game-over message (the downloaded one if it is not empty), requests an ad and
    /// stops pitching. Then it waits 2.25 seconds, runs EndGame, waits one more second and shows
    /// the interstitial only if the screen has left InGameScreen.
    /// </summary>
    private IEnumerator waitAndEndGame()
    {
        try
        {
            if (MessageDownloader.Instance.MessageOnGameOver.Length > 0)
            {
                GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnGameOver, false);
            }
            else
            {
                GUIManager.Instance.ShowInGameMessages("Game Over",false);
            }
           // Requested here, about 3.25 seconds before ShowInterstitial can be called below.
           AdmobManager.Instance.RequestInterstitial();              
           BallManager.Instance.StopPitching();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        yield return new WaitForSeconds(2.25f);
        try
        {            
            EndGame();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        yield return new WaitForSeconds(1);
        // If the screen is still InGameScreen, for example after a quick restart, no interstitial
        // is shown.
        if (GUIManager.Instance.CurrentScreenState != ScreenState.InGameScreen)
        {            
           AdmobManager.Instance.ShowInterstitial();                
        }
    }

    /// <summary>
    /// Takes away one wicket and plays an animation: a shot animation with blood effect when runs
    /// were scored, a duck animation otherwise. It then shows the last-wicket or game-over flow and
    /// runs the daily check. With Wickets already at 0 it does nothing, so a stray extra call
    /// cannot end the match twice.
    /// </summary>
    public void ReduceWicketCheckGameOver()
    {
        try
        {
            if (Wickets > 0)
            {                
                BatManager.Instance.CanPlayShot = false;
                if (Runs > 0)
                {
                    BatManager.Instance.PlayerAnimator.SetInteger("Action", 15);
                    GUIManager.Instance.StartBloodAnimation();
                    // The shot reset is started by reference, so PauseGame cannot stop it by name.
                    StartCoroutine(resetAfterShotAnimation());
                }
                else if (Runs == 0)
                {
                    BatManager.Instance.PlayerAnimator.SetInteger("Action", 16);
                    // Started by name so that PauseGame can stop it with
                    // StopCoroutine("resetAfterDuckAnimation").
                    StartCoroutine("resetAfterDuckAnimation");
                }
                // A wicket cancels any pending super ball, but SuperBallRunCount keeps its
                // progress.
                IsSuperBall = false;
                GUIManager.Instance.FireballInGame.SetActive(false);
               
                Wickets--;
                if (Runs == 0)
                {
                    // Runs is unchanged by a wicket, so this matches the duck animation branch
                    // above.
                    duckCount++;
                }
                GUIManager.Instance.DisplayWickets();
                if (Wickets == 0)
                {
                    // The end sequence is only scheduled here, and ShowGameOverMenu runs at once;
                    // EndGame itself happens 2.25 seconds later inside waitAndEndGame.
                    StartCoroutine(waitAndEndGame());
                    GUIManager.Instance.ShowGameOverMenu();
                }
                else if (Wickets == 1)
                {
                    // Shown when exactly one wicket remains, so in a one-wicket match it never
                    // appears, because that match goes straight from 1 to 0.
                    if (MessageDownloader.Instance.MessageOnLastWicket.Length > 0)
                    {
                        GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnLastWicket, false);
                    }
                    else
                    {
                        GUIManager.Instance.ShowInGameMessages("Last Wicket",false);
                    }
                }
                // Runs after every wicket, including the last one, so a challenge can still
                // complete as the match ends. This is the only call of the daily check in this
                // class.
                if(DailyAchievementsManager.Instance.DailyChallengeEnabled)
                {
                    CheckForDailyAchievementCompletion();
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private IEnumerator resetAfterShotAnimation()
    {
        // After 1.2 seconds, returns the batter to Action 0 while pitching continues.
        yield return new WaitForSeconds(1.2f);
        BatManager.Instance.PlayerAnimator.SetInteger("Action", 0);
    }

    private IEnumerator resetAfterDuckAnimation()
    {
        // Pitching stops for the whole 2.7-second duck animation and restarts after it; PauseGame
        // can stop this coroutine before the restart.
        BallManager.Instance.StopPitching();
        yield return new WaitForSeconds(2.7f);
        BatManager.Instance.PlayerAnimator.SetInteger("Action", 0);
        BallManager.Instance.StartPitching();
    }
    /// <summary>
    /// Adds the runs of one shot, then updates the high-score message, the milestone flags, the
    /// streaks and the super-ball meter, and refreshes the run display. Flags are only ever set
    /// here, never cleared, so once reached they hold until StartGame.
    /// </summary>
    public void IncreaseScore(int RunsValue)
    {
        try
        {
            Runs = Runs + RunsValue;        
            // Example: with BestScore 40 and Runs going from 38 to 42, the message shows once and
            // BestAchieved blocks any repeat. With BestScore 0 nothing is shown.
            if(!BestAchieved && BestScore<Runs && BestScore!=0)
            {
                BestAchieved=true;
                if (MessageDownloader.Instance.MessageOnHighScore.Length > 0)
                {
                    GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnHighScore, false);
                }
                else
                {
                    GUIManager.Instance.ShowInGameMessages("New High Score Created !", false);
                }                
                
            }

            // Only an exact total of 111 counts; going from 108 to 112 with a four skips it.
            if(Runs==111)
            {
                nelsonScored=true;
            }
             if(Runs >= 200)
            {
                doubleCenturyScored=true;
            }

            // Each "fastest" flag needs the runs reached within a ball limit. Example: 52 runs
            // after 18 balls sets fastest50, but after 19 balls it does not. Because BallsBowled
            // is not advanced here, the count is whatever other code has set.
            if(BallsBowled <= 18 && Runs>=50)
            {
                fastest50Scored = true;
            }
            if(BallsBowled <= 35 && Runs>=100)
            {
                fastest100Scored =true;
            }
            if(BallsBowled <= 200 && Runs>=500)
            {
                fastest500Scored =true;
            }
            if(BallsBowled <= 350 && Runs>=1000)
            {
                fastest1000Scored=true;
            }
            if(BallsBowled <= 500 && Runs>=5000)
            {
                fastest5000Scored = true;
            }

            // In a one-wicket match any total counts, with no check on wickets. The three- and
            // five-wicket cases also need Wickets still at 3 or 5, meaning none lost yet.
            switch (CurrentMatch)
            {
                case Match.OneWicket:
                    if(Runs>=50)
                    {
                        noWickets50=true;
                    }
                    if(Runs>=100)
                    {
                        noWickets100=true;
                    }
                    if(Runs>=500)
                    {
                        noWickets500=true;
                    }
                    if(Runs>=1000)
                    {
                        noWickets1000=true;
                    }
                    
                    break;
                case Match.ThreeWicket:
                    if(Runs>=50 && Wickets==3)
                    {
                        noWickets50=true;
                    }
                    if(Runs>=100 && Wickets==3)
                    {
                        noWickets100=true;
                    }
                    if(Runs>=500 && Wickets==3)
                    {
                        noWickets500=true;
                    }
                    if(Runs>=1000 && Wickets==3)
                    {
                        noWickets1000=true;
                    }
                    
                    break;
                case Match.FiveWicket:
                    if(Runs>=50 && Wickets==5)
                    {
                        noWickets50=true;
                    }
                    if(Runs>=100 && Wickets==5)
                    {
                        noWickets100=true;
                    }
                    if(Runs>=500 && Wickets==5)
                    {
                        noWickets500=true;
                    }
                    if(Runs>=1000 && Wickets==5)
                    {
                        noWickets1000=true;
                    }
                    
                    break;
            }

            // Each shot value extends its own streak and resets the others. A 1 resets all of
            // them, and values without a case leave them as they are.
            switch (RunsValue)
            {
                case 6:
                    sixInRowCount ++;
                    fourInRowCount=0;
                    threeInRowCount=0;
                    twoInRowCount=0;
                    // The flags fire at exactly 3 and 6 in a row. The count keeps rising after
                    // that, so a 7th six in a row neither repeats nor sets anything new.
                    if(sixInRowCount==3)
                    {
                        threeSixInRowScored=true;
                        if (MessageDownloader.Instance.MessageOnThree6s.Length > 0)
                        {
                            GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnThree6s, false);
                        }
                        else
                        {
                            GUIManager.Instance.ShowInGameMessages("Daily Pratice You See !", false);
                        }
                        
                    }
                    if(sixInRowCount==6)
                    {
                        sixSixInRowScored=true;
                        if (MessageDownloader.Instance.MessageOnThree6s.Length > 0)
                        {
                            GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnThree6s, false);
                        }
                        else
                        {
                            GUIManager.Instance.ShowInGameMessages("Daily Pratice You See !", false);
                        }
                    }

                    break;

                case 4:
                            fourInRowCount ++;
                            sixInRowCount=0;
                            threeInRowCount=0;
                            twoInRowCount=0;
                            if(fourInRowCount==3)
                            {
                                threeFourInRowScored=true;
                                if (MessageDownloader.Instance.MessageOnThree4s.Length > 0)
                                {
                                    GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnThree4s, false);
                                }
                                else
                                {
                                    GUIManager.Instance.ShowInGameMessages("4's, Its Easy !", false);
                                }
                                
                            }
                            if(fourInRowCount==6)
                            {
                                sixFourInRowScored=true;
                                if (MessageDownloader.Instance.MessageOnThree4s.Length > 0)
                                {
                                    GUIManager.Instance.ShowInGameMessages(MessageDownloader.Instance.MessageOnThree4s, false);
                                }
                                else
                                {
                                    GUIManager.Instance.ShowInGameMessages("4's, Its Easy !", false);
                                }
                            }
                        break;

                case 3:
                    fourInRowCount=0;
                    sixInRowCount=0;
                    threeInRowCount++;
                    twoInRowCount=0;
                    if(threeInRowCount==6)
                    {
                        sixThreeInRowScored=true;
                    }
                    break;

                case 2:
                    fourInRowCount=0;
                    sixInRowCount=0;
                    threeInRowCount=0;
                    twoInRowCount++;
                    if(twoInRowCount==6)
                    {
                        sixTwoInRowScored=true;
                    }
                    
                    break;

                case 1:
                        fourInRowCount=0;
                        sixInRowCount=0;
                        threeInRowCount=0;
                        twoInRowCount=0;
                    break;
            }
            // While a super ball is pending, its shots add nothing toward the next one.
            if (!IsSuperBall)
            {
                SuperBallRunCount = SuperBallRunCount + RunsValue;
            }

            // Example: with the threshold at 10, shots of 4, 4 and 2 make 10. The super ball turns
            // on, the count goes back to 0 and a new threshold between 15 and 24 is drawn. While
            // IsSuperBall stays true the count stays 0, so this does not fire again.
            if (SuperBallRunCount >= SuperBallRandomRun)
            {
                IsSuperBall = true;
                GUIManager.Instance.FireballInGame.SetActive(true);
                SuperBallRunCount = 0;
                SuperBallRandomRun = UnityEngine.Random.Range(15, 25);
            }
            GUIManager.Instance.DisplayRunsAndSuperBall();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }    

    /// <summary>
    /// Completes today's challenge at most once: only in daily-challenge mode, only while
    /// TodayAchievementDone is false, and only when the target's Wickets value fits CurrentMatch.
    /// When CheckDailyAchievementValues succeeds, it shows the message, sets the done flag, writes
    /// the earned achievement and shows the prompt.
    /// </summary>
    public void CheckForDailyAchievementCompletion()
    {
        try
        {   
            if(!Instance.GameModeDailyChallenge)
            return;
            
            if (!DailyAchievementsManager.Instance.TodayAchievementDone)
            {
                // The target's Wickets value picks the match type: 1, 3 or 5 must equal
                // CurrentMatch, so a 3-wicket target cannot complete in a 5-wicket match.
                if(DailyAchievementsManager.Instance.TodaysAchievement.Wickets == 1 && CurrentMatch==Match.OneWicket)
                {
                    if(CheckDailyAchievementValues())
                    {
                        GUIManager.Instance.ShowInGameMessages("Daily Challenge Completed !", false);       
                        DailyAchievementsManager.Instance.TodayAchievementDone  = true;
                        DailyAchievementsManager.Instance.WriteEarnedAchievement();
                        GUIManager.Instance.DailyChallengeComplPromptGO.SetActive(true);
                    }
                }
                else if(DailyAchievementsManager.Instance.TodaysAchievement.Wickets == 3 && CurrentMatch==Match.ThreeWicket)
                {
                     if(CheckDailyAchievementValues())
                    {
                        GUIManager.Instance.ShowInGameMessages("Daily Challenge Completed !", false);       
                        DailyAchievementsManager.Instance.TodayAchievementDone  = true;
                        DailyAchievementsManager.Instance.WriteEarnedAchievement();
                        GUIManager.Instance.DailyChallengeComplPromptGO.SetActive(true);
                    }
                }
                else if(DailyAchievementsManager.Instance.TodaysAchievement.Wickets == 5 && CurrentMatch==Match.FiveWicket)
                {
                     if(CheckDailyAchievementValues())
                    {
                        GUIManager.Instance.ShowInGameMessages("Daily Challenge Completed !", false);       
                        DailyAchievementsManager.Instance.TodayAchievementDone  = true;
                        DailyAchievementsManager.Instance.WriteEarnedAchievement();
                        GUIManager.Instance.DailyChallengeComplPromptGO.SetActive(true);
                    }
                }
                else if(DailyAchievementsManager.Instance.TodaysAchievement.Wickets == 0 ||DailyAchievementsManager.Instance.TodaysAchievement.Wickets == -1 )
                {
                     if(CheckDailyAchievementValues())      
                    {
                        GUIManager.Instance.ShowInGameMessages("Daily Challenge Completed !", false);       
                        DailyAchievementsManager.Instance.TodayAchievementDone  = true;
                        DailyAchievementsManager.Instance.WriteEarnedAchievement();
                        GUIManager.Instance.DailyChallengeComplPromptGO.SetActive(true);

                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// Starts from true and turns false on any unmet condition for today's AchievementKind. For
    /// count fields, a target of 0 means "not required". On success, it also sets the last
    /// achievement, stores the wallet points, reports the points gained and logs analytics. Those
    /// steps run on every successful call, and CheckForDailyAchievementCompletion reaches this only
    /// while TodayAchievementDone is false. An exception returns false.
    /// </summary>
    public bool CheckDailyAchievementValues()
    {
        try
        {
            bool AchievementCompleted=true;
                       
            switch (DailyAchievementsManager.Instance.TodaysAchievement.AchievementType)
            {
                // Each non-zero target is a minimum count for this match alone. Example: a target
                // of 2 sixes and 0 fours passes with 2 sixes and no fours.
                case AchievementKind.InMatch64321:                  
                        if(DailyAchievementsManager.Instance.TodaysAchievement.Sixes != 0 && SixHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Sixes )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Fours != 0 && FourHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Fours )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Threes != 0 && ThreeHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Threes )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Twos != 0 && TwoHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Twos )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Ones != 0 && OneHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Ones )
                        {
                            AchievementCompleted=false;
                        }
                       break;

                  // Compares only this match's Runs with the target.
                  case AchievementKind.RunsInMatch:
                       if(Runs < DailyAchievementsManager.Instance.TodaysAchievement.Runs )
                        {
                            AchievementCompleted=false;
                        }
                       break;
                  // A field set to -1 marks a shot type whose runs count toward the target.
                  // Example: with Sixes and Fours at -1, 3 sixes and 2 fours give 18 + 8 = 26,
                  // which must reach the target Runs.
                  case AchievementKind.RunsBy64321:
                             int runsBy64321=0;
                        if(DailyAchievementsManager.Instance.TodaysAchievement.Sixes == -1 )
                        {
                            runsBy64321+=SixHitCount * 6;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Fours == -1  )
                        {
                            runsBy64321+=FourHitCount * 4;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Threes == -1  )
                        {
                            runsBy64321+=ThreeHitCount * 3;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Twos == -1  )
                        {
                            runsBy64321+=TwoHitCount * 2;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Ones == -1 )
                        {
                            runsBy64321+=OneHitCount * 1;
                        }   

                        if(runsBy64321 < DailyAchievementsManager.Instance.TodaysAchievement.Runs)
                        {
                            AchievementCompleted=false;
                        }               

                    break;

                 // The same count checks as InMatch64321, plus a ball limit of Overs times 6.
                 // Example: with Overs 2, 13 balls fail even when the counts are met.
                 case AchievementKind.InOvers64321:
                        if(DailyAchievementsManager.Instance.TodaysAchievement.Sixes != 0 && SixHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Sixes )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Fours != 0 && FourHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Fours )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Threes != 0 && ThreeHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Threes )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Twos != 0 && TwoHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Twos )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Ones != 0 && OneHitCount < DailyAchievementsManager.Instance.TodaysAchievement.Ones )
                        {
                            AchievementCompleted=false;
                        }                      
                        if(AchievementCompleted)
                        {
                            if(BallsBowled > DailyAchievementsManager.Instance.TodaysAchievement.Overs *6)
                            {
                                AchievementCompleted=false;
                            }
                        }
                                           
                        break;

                  // The runs target must be met within Overs times 6 balls; 12 balls pass for 2
                  // overs, 13 fail.
                  case AchievementKind.RunsInOvers:

                            if(Runs < DailyAchievementsManager.Instance.TodaysAchievement.Runs )
                        {
                            AchievementCompleted=false;
                        }
                        if(AchievementCompleted)
                        {
                            if(BallsBowled > DailyAchievementsManager.Instance.TodaysAchievement.Overs * 6)
                            {
                                AchievementCompleted=false;
                            }
                        }
                         break;

                // Needs at least Overs times 6 balls faced. When InWickets is not 0, it also needs
                // Wickets still at the full count for the match type, meaning no wicket lost.
                // Because this check runs after a wicket has been taken, that condition fails
                // whenever it is reached.
                case AchievementKind.PlayOverInMatch:

                        if(DailyAchievementsManager.Instance.TodaysAchievement.InWickets == 0)
                        {
                            if(BallsBowled < DailyAchievementsManager.Instance.TodaysAchievement.Overs*6)
                            {
                                AchievementCompleted=false;
                            }       
                        }
                        else
                        {
                            if(BallsBowled < DailyAchievementsManager.Instance.TodaysAchievement.Overs*6)
                            {
                                AchievementCompleted=false;
                            }
                             if(AchievementCompleted)
                            {
                                switch (CurrentMatch)
                                {
                                    case Match.OneWicket:                                
                                        if(Wickets != 1)
                                        {
                                            AchievementCompleted=false;
                                        }
                                        break;
                                    case Match.ThreeWicket:
                                        if(Wickets != 3)
                                        {
                                            AchievementCompleted=false;
                                        }
                                        break;
                                    case Match.FiveWicket:
                                        if(Wickets != 5)
                                        {
                                            AchievementCompleted=false;
                                        }   
                                            break;
                                }
                            }
                        }
                        break;
                case AchievementKind.InDay64321:
                // Adds this match's counts to today's stored counts, so a day target can be met
                // across several matches; the same zero-means-not-required rule applies.
                int Day6 = DailyAchievementsManager.Instance.Todays6+SixHitCount;
                int Day4 = DailyAchievementsManager.Instance.Todays4+FourHitCount ;
                int Day3 = DailyAchievementsManager.Instance.Todays3+ThreeHitCount;
                int Day2 = DailyAchievementsManager.Instance.Todays2+TwoHitCount ;
                int Day1 = DailyAchievementsManager.Instance.Todays1+OneHitCount ;

                        if(DailyAchievementsManager.Instance.TodaysAchievement.Sixes != 0 && Day6 < DailyAchievementsManager.Instance.TodaysAchievement.Sixes )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Fours != 0 &&  Day4 < DailyAchievementsManager.Instance.TodaysAchievement.Fours )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Threes != 0 &&  Day3 < DailyAchievementsManager.Instance.TodaysAchievement.Threes )
                        {
                            AchievementCompleted=false;
                        }   
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Twos != 0 &&  Day2 < DailyAchievementsManager.Instance.TodaysAchievement.Twos )
                        {
                            AchievementCompleted=false;
                        }
                         if(DailyAchievementsManager.Instance.TodaysAchievement.Ones != 0 &&  Day1 < DailyAchievementsManager.Instance.TodaysAchievement.Ones )
                        {
                            AchievementCompleted=false;
                        }

                break;
                // Adds this match's band to today's stored fifties, hundreds and double hundreds,
                // using the same exclusive bands as EndGame. Example: Todays50 of 1 plus a 75 here
                // gives 2 fifties.
                case AchievementKind.NumberOf5o1oo2oo:
                    int FiftyDay = DailyAchievementsManager.Instance.Todays50;
                    int HundredDay = DailyAchievementsManager.Instance.Todays100;
                    int DoubleHundredDay = DailyAchievementsManager.Instance.Todays200;

                    if (Instance.Runs >= 50 && Instance.Runs < 100)
                    {
                        FiftyDay += 1;
                    }
                    else if (Instance.Runs >= 100 && Instance.Runs < 200)
                    {
                        HundredDay += 1;
                    }
                    else if (Instance.Runs >= 200)
                    {
                       DoubleHundredDay += 1;
                    }

                    if (DailyAchievementsManager.Instance.TodaysAchievement.Fifties != 0 && FiftyDay < DailyAchievementsManager.Instance.TodaysAchievement.Fifties)
                    {
                        AchievementCompleted = false;
                    }
                    if (DailyAchievementsManager.Instance.TodaysAchievement.Centuries != 0 && HundredDay < DailyAchievementsManager.Instance.TodaysAchievement.Centuries)
                    {
                        AchievementCompleted = false;
                    }
                    if (DailyAchievementsManager.Instance.TodaysAchievement.DCenturies != 0 && DoubleHundredDay < DailyAchievementsManager.Instance.TodaysAchievement.DCenturies)
                    {
                        AchievementCompleted = false;
                    }
                    
                    break;
                case AchievementKind.RunsInDay:
                    // Today's stored runs plus this match's runs must reach the target.
                    int todaysRuns = DailyAchievementsManager.Instance.TodaysRuns + Runs;
                    if (todaysRuns < DailyAchievementsManager.Instance.TodaysAchievement.Runs)
                    {
                        AchievementCompleted = false;
                    }
                
                break;
            }

            if(AchievementCompleted == true)         
            {
                DailyAchievementsManager.Instance.SetLastAchievement();
                SaveManager.SetWalletPoints(DailyAchievementsManager.Instance.TodaysAchievement.WalletPoints);
                // Reports the difference between the current and the last wallet points for FBID.
                AchievementsAndWallets.MyWallet.SetPointsEarnedForId(Instance.FBID, SaveManager.GetWalletPoints() - SaveManager.GetLastWalletPoints());
                GoogleAnalytics.Instance.LogScreen("Daily Challenge Completed : "+Instance.FBID+" : "+ DailyAchievementsManager.Instance.TodaysAchievement.Message);
            }
            return AchievementCompleted;
        }
      catch (Exception e)
      {
          Debug.Log(e.Message);
          // Any exception counts as not completed, so no reward runs.
          return false;
      }
    }
}
