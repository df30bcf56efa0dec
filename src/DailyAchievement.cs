/*
 * A data record for a daily challenge: a message that defaults to empty, an AchievementKind,
 * integer counts, wallet points and a date.
 */
using System;

public class DailyAchievement
{
    public string Message = string.Empty;
    public AchievementKind AchievementType;
    public int Wickets;
    public int InWickets;
    public int Overs;
    public int Runs;
    public int Sixes;
    public int Fours;
    public int Threes;
    public int Twos;
    public int Ones;
    public int Fifties;
    public int Centuries;
    public int DCenturies;
    public int WalletPoints;
    public DateTime DateOfAchievement;
}
