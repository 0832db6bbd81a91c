/// <summary>
/// Positions for a feature view: bottom middle, bottom left, up middle.
/// </summary>
public enum FeatureViewPosType
{
  BOTTOM_MIDDLE,
  BOTTOM_LEFT,
  UP_MIDDLE,
}
