/// <summary>
/// Names each screen the game can show, one value per screen.
/// </summary>
public enum ScreenState
{
    GameTypeSelectionScreen,
    ModeSelectionScreen,
    TeamSelectionScreen,
    MatchSelectionScreen,
    InGameScreen,
    GamePauseScreen,
    GameOverScreen,
    StatisticScreen,
    ChallengeDetailsScreen
}
