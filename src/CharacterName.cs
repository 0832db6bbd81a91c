/// <summary>
/// Character identifiers, with Count last, equal to the six entries before it.
/// </summary>
public enum CharacterName
{
  Lighting,
  Suger,
  Lunel,
  Stark,
  Calhoun,
  Shylock,
  Count,
}
