/*
 * Wraps PlayerPrefs for the super ball count, the best score per wicket count and the wallet
 * points, saving after each write. The super ball and wallet setters add to the stored value,
 * while SetLastWalletPoints replaces it.
 */
using UnityEngine;

public static class SaveManager
{
    public static int GetSuperBallCount()
    {
        return PlayerPrefs.GetInt("SuperBallCount");
    }

    public static void SetSuperBallCount(int count)
    {
        // Pass -1 to spend one ball: 3 stored becomes 2. Nothing stops the count from going below
        // zero.
        PlayerPrefs.SetInt("SuperBallCount", GetSuperBallCount() + count);
        PlayerPrefs.Save();
    }

    public static void SetBestScore(int runs, int wickets)
    {
        // Best scores are kept per key, such as "BestScore3". An equal score is not written, and
        // an unset key reads as 0, so a score of 0 is never stored.
        if (runs > GetBestScore(wickets))
        {
            PlayerPrefs.SetInt("BestScore" + wickets, runs);
            PlayerPrefs.Save();
        }
    }

    public static int GetBestScore(int wickets)
    {
        return PlayerPrefs.GetInt("BestScore" + wickets);
    }

    public static void SetWalletPoints(int points)
    {
        PlayerPrefs.SetInt("WalletPoints", GetWalletPoints() + points);
        PlayerPrefs.Save();
    }

    public static int GetWalletPoints()
    {
        return PlayerPrefs.GetInt("WalletPoints");
    }

    // The points that the server already holds.
    public static void SetLastWalletPoints(int points)
    {
        PlayerPrefs.SetInt("LastWalletPoints", points);
        PlayerPrefs.Save();
    }

    public static int GetLastWalletPoints()
    {
        return PlayerPrefs.GetInt("LastWalletPoints");
    }
}
