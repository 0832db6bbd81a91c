/// <summary>
/// Prop kinds, with NULL as the default 0 value before all others.
/// </summary>
public enum PropType
{
  NULL,
  SpeedUpItem,
  InvincibleSpeedUp,
  UFO,
  Lightning,
  SeekerMissile,
  Shield,
  SimpleMissile,
  Charm,
  Ninjutsu,
  Mine,
  ink,
  balloon,
  banana,
  roadBlock,
  robber,
}
