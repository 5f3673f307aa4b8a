/*
 * Per-player asset naming the input axes and buttons that player reads. Other scripts turn each
 * enum value's name into a string and look it up in the input manager, for example the Start
 * button in RestartButtonController.
 */
using Assets.Scripts.Enums;
using UnityEngine;

[CreateAssetMenu(menuName = "InputCollection", fileName = "InputCollection")]
public class InputCollection : ScriptableObject
{
    [Header("Axis")]
    public InputHorizontal Horizontal;
    public InputVertical Vertical;
    public InputLeftTrigger LeftTrigger;
    public InputRightTrigger RightTrigger;


    [Header("Actions")]
    public InputJump Jump;
    public InputAttack Attack;
    public InputCrouch Crouch;
    public InputWalk Walk;
    public InputStart Start;
}

/// <summary>
/// As in InputHorizontal and InputStart, the unnumbered member comes first at 0, followed by
/// joysticks 1 to 4.
/// </summary>
public enum InputVertical
{
    Vertical,
    VerticalJoystick1,
    VerticalJoystick2,
    VerticalJoystick3,
    VerticalJoystick4
}

public enum InputJump
{
    Jump,
    JumpJoystick1,
    JumpJoystick2,
    JumpJoystick3,
    JumpJoystick4
}

public enum InputAttack
{
    Attack,
    AttackJoystick1,
    AttackJoystick2,
    AttackJoystick3,
    AttackJoystick4
}

public enum InputCrouch
{
    Crouch,
    CrouchJoystick1,
    CrouchJoystick2,
    CrouchJoystick3,
    CrouchJoystick4
}

public enum InputWalk
{
    Walk,
    WalkJoystick1,
    WalkJoystick2,
    WalkJoystick3,
    WalkJoystick4
}
