/// <summary>
/// Two car message kinds, Ready at 0 and Go at 1.
/// </summary>
public enum CarMessageType
{
  Ready,
  Go,
}
