/// <summary>
/// Item kinds whose drop names run out of order, so Drop11 is 9.
/// </summary>
public enum GameItem
{
  Coin,
  Gems,
  Car05,
  Drop1,
  Drop2,
  Drop3,
  Drop4,
  Drop5,
  Drop6,
  Drop11,
  Drop12,
  Drop9,
  Drop7,
  Drop8,
  Drop10,
}
