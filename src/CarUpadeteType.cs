/// <summary>
/// Car attributes that can be upgraded, from acceleration to weight.
/// </summary>
public enum CarUpadeteType
{
  Acceleration,
  MaxSpeed,
  Handling,
  N2o,
  Weight,
}
