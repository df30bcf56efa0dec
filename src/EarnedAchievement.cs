/*
 * A data record for an earned entry: a message that defaults to empty, points and a date.
 */
using System;

public class EarnedAchievement
{
    public string Message = string.Empty;
    public int Points;
    public DateTime Date;
}
