/*
 * Reports scores and achievements through Unity's Social API and opens its leaderboard and
 * achievement views. UnlockAchivements reads GameManager's seventeen achievement flags and reports
 * full progress for each flag that is set, pairing flag i with AchievementIds[i].
 * UILeaderboardTapped picks one of three board ids by the current match. The singleton works as in
 * the other managers.
 */
using System;
using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
    static int instances;
    static LeaderboardManager myInstance = null;
    public static LeaderboardManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(LeaderboardManager)) as LeaderboardManager;
            }
            return myInstance;
        }
    }

    public string AndroidLeaderBoardOne;
    public string AndroidLeaderBoardThree;
    public string AndroidLeaderBoardFive;

    // In the order of GameManager's achievement flags, nelsonScored to sixThreeInRowScored.
    public string[] AchievementIds;

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one LeaderboardManager at the level");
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
    }

    public void PostToLeaderboard(string leaderboardId, int score)
    {
        // The callback only logs whether the report succeeded.
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Score " + score + " posted to " + leaderboardId + " : " + success));
    }

    public void UnlockAchivements()
    {
        GameManager game = GameManager.Instance;
        bool[] unlocked = { game.nelsonScored, game.doubleCenturyScored, game.fastest50Scored, game.fastest100Scored,
            game.fastest500Scored, game.fastest1000Scored, game.fastest5000Scored, game.noWickets50, game.noWickets100,
            game.noWickets500, game.noWickets1000, game.threeSixInRowScored, game.sixSixInRowScored,
            game.threeFourInRowScored, game.sixFourInRowScored, game.sixTwoInRowScored, game.sixThreeInRowScored };
        for (int i = 0; i < unlocked.Length; i++)
        {
            if (unlocked[i])
            {
                // Progress 100 marks the achievement complete. Every set flag is reported again on
                // each call, and the result is ignored.
                Social.ReportProgress(AchievementIds[i], 100, success => { });
            }
        }
    }

    public void UILeaderboardTapped()
    {
        string[] boards = { AndroidLeaderBoardOne, AndroidLeaderBoardThree, AndroidLeaderBoardFive };
        // Match values 0 to 2 pick the board: ThreeWicket is 1, which gives
        // AndroidLeaderBoardThree.
        Social.ShowLeaderboardUI(boards[(int)GameManager.Instance.CurrentMatch]);
    }

    public void UIAllLeaderboardTapped()
    {
        Social.ShowLeaderboardUI();
    }

    public void UIAchievementsTapped()
    {
        Social.ShowAchievementsUI();
    }
}
