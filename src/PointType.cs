/// <summary>
/// Point kinds, Normal at 0, then Sand and Cliff.
/// </summary>
public enum PointType
{
  Normal,
  Sand,
  Cliff,
}
