/// <summary>
/// The four wheel positions, front before rear, left before right.
/// </summary>
public enum WheelPos
{
  FRONT_LEFT,
  FRONT_RIGHT,
  REAR_LEFT,
  REAR_RIGHT,
}
