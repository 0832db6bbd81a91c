/// <summary>
/// Game modes numbered 1 to 6, so no mode has value 0.
/// </summary>
public enum GameType
{
  Racing = 1,
  Knockout = 2,
  RacingSpeed = 3,
  Coin = 4,
  Boss = 5,
  Timing = 6,
}
