/// <summary>
/// Boss line kinds for start, win and lose, numbered 0 to 2.
/// </summary>
public enum BossLineType
{
    Start = 0,
    Win = 1,
    Lose = 2
}
