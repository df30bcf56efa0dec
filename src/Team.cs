/// <summary>
/// The teams. Scene strips "Team" from each name, and index 0 is the Rajni mode that
/// PostTargetsData skips.
/// </summary>
public enum Team
{
    TeamRajni,
    TeamChennai,
    TeamMumbai,
    TeamBangalore,
    TeamDelhi,
    TeamKolkata,
    TeamPunjab,
    TeamRajasthan,
    TeamHyderabad
}
