/// <summary>
/// The kinds that DailyAchievement.AchievementType can take.
/// </summary>
public enum AchievementKind
{
    InMatch64321,
    RunsInMatch,
    RunsBy64321,
    InOvers64321,
    RunsInOvers,
    PlayOverInMatch,
    InDay64321,
    NumberOf5o1oo2oo,
    RunsInDay
}
