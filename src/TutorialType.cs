/// <summary>
/// Tutorial topics: move, car update, start prop, boss, coin and knockout.
/// </summary>
public enum TutorialType
{
  Move,
  CarUpdate,
  StartProp,
  Boss,
  Coin,
  Knockout,
}
