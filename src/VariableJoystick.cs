/*
 * Adds placement modes to the base stick. In any mode but Fixed, the background stays hidden until
 * a press, moves under the finger before the base class reads the input, and hides again on
 * release. In Dynamic mode it is also dragged along once the finger goes past moveThreshold radii.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Behaves as a FixedJoystick, FloatingJoystick or DynamicJoystick, as joystickType says.
/// </summary>
public class VariableJoystick : Joystick
{
    public JoystickType joystickType = JoystickType.Fixed;
    [SerializeField] private float moveThreshold = 1;

    protected override void Start()
    {
        base.Start();
        if (joystickType != JoystickType.Fixed)
        {
            background.gameObject.SetActive(false);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            background.gameObject.SetActive(false);
        }
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        // With threshold 1 and radius 100, a finger 1.5 radii to the right moves the background 50
        // pixels toward it. The input, already measured from the old place, is then clamped to
        // length 1.
        if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
        {
            background.anchoredPosition += normalised * (magnitude - moveThreshold) * radius;
        }
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
