/// <summary>
/// Car identifiers, with Count last, equal to the six entries before it.
/// </summary>
public enum CarName
{
  BeachCar,
  Car02,
  Car03,
  Car04,
  Car05,
  Car06,
  Count,
}
