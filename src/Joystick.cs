using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. The input is the finger's offset from the background's centre in radii, at most 1 long.
/// </summary>
public abstract class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    public AxisOptions axisOptions = AxisOptions.Both;

    public RectTransform background;
    public RectTransform handle;

    protected RectTransform baseRect;
    private Vector2 input = Vector2.zero;

    protected virtual void Start()
    {
        baseRect = GetComponent<RectTransform>();
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - (Vector2)background.position) / radius;
        // Only the axes asked for are reported.
        if (axisOptions == AxisOptions.Horizontal)
        {
            input.y = 0;
        }
        else if (axisOptions == AxisOptions.Vertical)
        {
            input.x = 0;
        }
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        // UI lives in screen pixels, so the point inside this rect is its offset from the rect's position.
        return screenPosition - (Vector2)baseRect.position;
    }
}
