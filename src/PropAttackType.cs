/// <summary>
/// Prop attack targets: front, all in front, player, or surrounding cars.
/// </summary>
public enum PropAttackType
{
  Front,
  FrontALL,
  Player,
  AroundCars,
}
