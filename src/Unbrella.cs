/// <summary>
/// Six umbrella phases: none, closed, opening, open, attack and take.
/// </summary>
public enum Unbrella
{
    None,
    Closed,
    Opening,
    Open,
    Attack,
    Take
}
