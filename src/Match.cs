/// <summary>
/// Match lengths by wickets; their values 0 to 2 index LeaderboardManager's boards.
/// </summary>
public enum Match
{
    OneWicket,
    ThreeWicket,
    FiveWicket
}
