/// <summary>
/// The same three members as Match, as a separate type.
/// </summary>
public enum MatchForDaily
{
    OneWicket,
    ThreeWicket,
    FiveWicket
}
