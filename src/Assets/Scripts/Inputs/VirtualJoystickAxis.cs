/// <summary>
/// Choice of a virtual joystick's horizontal or vertical axis, or neither.
/// </summary>
public enum VirtualJoystickAxis {
    NONE,
    HORIZONTAL,
    VERTICAL
}
