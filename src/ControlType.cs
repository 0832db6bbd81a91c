/// <summary>
/// Two control modes, Touch at 0 and Acceleration at 1.
/// </summary>
public enum ControlType
{
  Touch,
  Acceleration,
}
