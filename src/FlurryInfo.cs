/// <summary>
/// Analytics event kinds covering levels, purchases, lottery, tutorial, characters and cars.
/// </summary>
public enum FlurryInfo
{
  PlayLevel,
  LevelSuccess,
  LevelFailed,
  LevelRetry,
  Level3Star,
  Buy,
  Lottery,
  TutorialPass,
  CoinGemBuy,
  GetCharacter,
  GetCar,
  CarUpdate,
}
