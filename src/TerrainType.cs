/// <summary>
/// Terrain kinds, from two sands and grass to rock and ice.
/// </summary>
public enum TerrainType
{
  LightSand,
  GreySand,
  Grass,
  Rock,
  Ice,
}
