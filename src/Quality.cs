/// <summary>
/// Quality levels spaced by 100, from None at 0 to High 300.
/// </summary>
public enum Quality
{
  None = 0,
  Low = 100,
  Medium = 200,
  High = 300,
}
