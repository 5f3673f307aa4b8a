/*
 * Player slots and per-device input names. Other scripts pass an input member's name through
 * ToString to the cross-platform input manager, so renaming a member changes which input is read.
 */
namespace Assets.Scripts.Enums
{
    public enum PlayerSlot
    {
        Player1 = 0,
        Player2 = 1,
        Player3 = 2,
        Player4 = 3
    }

    public enum InputHorizontal
    {
        Horizontal,
        HorizontalJoystick1,
        HorizontalJoystick2,
        HorizontalJoystick3,
        HorizontalJoystick4
    }

    /// <summary>
    /// Unlike the other input enums, the trigger enums number joystick 1 to 4 as 0 to 3, which
    /// matches the PlayerSlot values, and put the plain member last at 4.
    /// </summary>
    public enum InputLeftTrigger
    {
        LeftTriggerJoystick1 = 0,
        LeftTriggerJoystick2 = 1,
        LeftTriggerJoystick3 = 2,
        LeftTriggerJoystick4 = 3,
        LeftTrigger = 4
    }
    public enum InputRightTrigger
    {
        RightTriggerJoystick1 = 0,
        RightTriggerJoystick2 = 1,
        RightTriggerJoystick3 = 2,
        RightTriggerJoystick4 = 3,
        RightTrigger = 4
    }

    public enum InputStart
    {
        Start,
        StartJoystick1,
        StartJoystick2,
        StartJoystick3,
        StartJoystick4
    }
}
