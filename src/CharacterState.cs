/// <summary>
/// Three character states, Hello, MJ and Stand, numbered 0 to 2.
/// </summary>
public enum CharacterState
{
  Hello,
  MJ,
  Stand,
}
