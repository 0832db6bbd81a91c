/// <summary>
/// Window identifiers, with NULL at 24 and WindowCount at 25, one past it.
/// </summary>
public enum WindowName
{
  GameUI,
  Pause,
  Head,
  Setting,
  PlayWin,
  MainWin,
  SelectLevelWin,
  LevelInfoWin,
  RecordWin,
  RewardWin,
  Shop,
  CarData,
  CarUpdate,
  TrainingWin,
  TurnTableWin,
  PopupWin,
  SelectCharacterWin,
  DialogWin,
  GetObjectWin,
  SaleWin,
  GetSaleObj,
  ExitWin,
  BuyEnergy,
  BuyDouble,
  NULL,
  WindowCount,
}
