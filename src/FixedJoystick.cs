/*
 * Adds nothing to the Joystick base class, so it behaves exactly like the base.
 */
using UnityEngine;

public class FixedJoystick : Joystick
{

}
