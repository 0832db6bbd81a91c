/// <summary>
/// How a button reacts when activated: scale, colour, animation, function, or none.
/// </summary>
public enum ButtonActivedType
{
    None,
    ChangeScale,
    ChangeColor,
    Animated,
    Function,
}
