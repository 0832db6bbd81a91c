/// <summary>
/// Popup contents: several shortages, a coin level cooldown, and a rating prompt.
/// </summary>
public enum PopWinContent
{
  LackCoin,
  LackGem,
  LackEnegy,
  LackGift,
  LackCarItem,
  CoinLvCD,
  Rate,
}
