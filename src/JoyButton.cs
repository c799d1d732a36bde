/*
 * Tracks whether a UI element is held down: Pressed becomes true on pointer down and false on
 * pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{

	[HideInInspector]
	protected bool Pressed;

	private void Start()
	{

	}
	private void Update()
	{

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Pressed = true;
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		Pressed = false;
	}
}
