/// <summary>
/// Car quality levels, from Low at 0 to High at 2.
/// </summary>
public enum CarQuality
{
  High = 2,
  Medium = 1,
  Low = 0,
}
