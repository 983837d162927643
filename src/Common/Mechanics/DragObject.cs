/*
 * Drags a content Transform along enabled axes, converting pointer positions to world space
 * through worldCamera. Nothing responds until Init has been called, and Pause or Resume toggle
 * both input and per-frame movement. OnDrag applies the pointer delta scaled by scrollSpeed but
 * discards any step whose x would leave the open horizontalLimits range; LateUpdate integrates
 * velocity and acceleration each frame.
 */
using UnityEngine;
using System;

using UnityEngine.EventSystems;


public class DragObject : MonoBehaviour, 
IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	public float scrollSpeed;
	public Transform content;

	private Vector3 deltaMovement;

	public Camera worldCamera;

	private Vector3 lastPoint;
	private Vector3 velocity;
	private Vector3 accel;

	public bool moveY = false;
	public bool moveX = false;

	public Vector2 horizontalLimits;

	private Action onEndDragCallback;
	private bool initialized;
	private bool paused;

    public event Action OnBeginDragEvent;

	public void	Init(Action onDragEndCallback)
	{
		onEndDragCallback = onDragEndCallback; 
		velocity = Vector3.zero;
		accel= Vector3.zero;
		initialized = true;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
        if (!CanDrag())
        {
            return;
        }

        if (OnBeginDragEvent != null)
        {
            OnBeginDragEvent();
        }

		velocity = Vector3.zero;
		accel= Vector3.zero;

		// The fixed depth of 10 must match in OnBeginDrag and OnDrag so successive world points
		// are comparable.
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		lastPoint = worldCamera.ScreenToWorldPoint(screenPoint);
	}

	public void OnDrag(PointerEventData eventData)
	{
        if (!CanDrag())
        {
            return;
        }

		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		screenPoint = worldCamera.ScreenToWorldPoint(screenPoint);
		
		deltaMovement = (screenPoint - lastPoint);
		// Multiplying by 0 removes movement on a disabled axis.
		deltaMovement.x *= moveX ?  1 : 0;
		deltaMovement.y *= moveY ?  1 : 0;

		Vector3 newPos = content.localPosition + deltaMovement * scrollSpeed;

		// A step is discarded rather than clamped, and the comparison is strict; with limits (-5,
		// 5), a step reaching x = 5 leaves content in place. Only x is tested.
		if (newPos.x > horizontalLimits.x && newPos.x < horizontalLimits.y)
		{
			content.localPosition = newPos;
		}
		// lastPoint advances even when a step is discarded, so the lost distance is not applied on
		// the next event.
		lastPoint = screenPoint;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
        if (!CanDrag())
        {
            return;
        }

		if (onEndDragCallback != null)
		{
			onEndDragCallback();
		}
	}

	private void LateUpdate()
	{
        if (!CanDrag())
        {
            return;
        }

		velocity.x *= moveX ?  1 : 0;
		velocity.y *= moveY ?  1 : 0;

		Vector3 currentPos = content.localPosition;
		currentPos += velocity * Time.deltaTime;
		
		content.localPosition = currentPos;

		velocity += accel * Time.deltaTime;
		// Stops velocity.y from crossing zero as acceleration opposes it: with upward acceleration
		// y is held at or below 0, otherwise at or above 0.
		velocity.y = (accel.y > 0) ? Mathf.Clamp(velocity.y,float.MinValue,0) : Mathf.Clamp(velocity.y,0,float.MaxValue);
	}

	private bool CanDrag()
	{
		return initialized && !paused;
	}

	public void Stop()
	{
		// Acceleration is left as is.
		velocity = Vector3.zero;
	}

	public void Pause()
	{
		paused = true;
	}
	
	public void Resume()
	{
		paused = false;
	}
}
