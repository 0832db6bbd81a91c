/// <summary>
/// Tutorial display steps, from lines and steering to props, boss lines and game start.
/// </summary>
public enum TutorialShowType
{
  ShowLine,
  ShowSteeringType,
  ShowCarMove,
  ShowSteer,
  ShowBrake,
  ShowCar,
  ShowCarUpdateInfo,
  ShowLevelUp,
  ShowAddDrop,
  JumpLv2,
  ShowStartProp,
  ShowLeftProp,
  ShowRightProp,
  ShowBossLine,
  ShowBigBossLine,
  ShowNormalLine,
  GameStart,
}
