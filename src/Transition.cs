/// <summary>
/// Transitions, NullTransition at 0, then StartRacing and FinishRacing.
/// </summary>
public enum Transition
{
  NullTransition,
  StartRacing,
  FinishRacing,
}
