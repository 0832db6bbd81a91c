/// <summary>
/// Callback signatures for button activation with a flag, click and press.
/// </summary>
public delegate void Delegate_ButtonActive(bool isActive);

public delegate void Delegate_ButtonClick();

public delegate void Delegate_ButtonPress();
