/// <summary>
/// Scene music kinds, UI at 0, then Light and Black.
/// </summary>
public enum SceneMusicType
{
  UI,
  Light,
  Black,
}
