/// <summary>
/// Tutorial progress: None at 0, then Level1, then Finished.
/// </summary>
public enum PlayerTutorialState
{
  None,
  Level1,
  Finished,
}
