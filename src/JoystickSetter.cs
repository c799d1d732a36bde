/// <summary>
/// Declares the joystick axis choices and placement modes as plain enumerations.
/// </summary>
public enum AxisOptions { Both, Horizontal, Vertical }

public enum JoystickType
{ 
    Fixed, Floating, Dynamic
}
