/// <summary>
/// State identifiers, NullStateID at 0, then Ready and Drive.
/// </summary>
public enum StateID
{
  NullStateID,
  Ready,
  Drive,
}
