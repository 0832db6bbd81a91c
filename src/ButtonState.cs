/// <summary>
/// Two button states, Normal at 0 and Actived at 1.
/// </summary>
public enum ButtonState
{
    Normal,
    Actived,
}
