/*
 * Scrollable content with flick inertia on the vertical axis. Dragging moves content by the
 * pointer's world-space delta times scrollSpeed on enabled axes, clamped to optional limits.
 * Releasing derives a y speed from the last drag step and sets a deceleration against it, which
 * LateUpdate integrates until velocity reaches zero. Init must run first and records the rest
 * position that ResetScroll, called on every OnDisable, restores. Pause blocks input and inertia
 * without clearing velocity.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;


public class TouchControllerVelocity : MonoBehaviour, 
IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	public float scrollSpeed;
	public float decelerateSpeed;
	public float intertiaSpeed;
	public Transform content;
	public RectTransform contentRectTransform;

	private Vector3 deltaMovement;

	public Camera worldCamera;

	private Vector3 lastPoint;
	private Vector3 velocity;
	private Vector3 accel;
	private Vector3 dragVelocity;

	private float lastMarkTime;
	private Vector3 initLocalPosition;

	public bool moveY = false;
	public bool hasVerticalLimits = false;
	public Vector2 verticalLimits;

	public bool moveX = false;
	public bool hasHorizontalLimits = false;
	public Vector2 horizontalLimits;


	private bool paused;
	private Action onEndDragCallback;

	private Action onBeginDragCallback;

	private bool initialized;

	public void	Init(Action onBeginDragCallback, Action onDragEndCallback)
	{
		onEndDragCallback = onDragEndCallback; 
		this.onBeginDragCallback = onBeginDragCallback; 
		velocity = Vector3.zero;
		accel= Vector3.zero;
		initLocalPosition = content.localPosition;
		initialized = true;
	}
	
	/// <summary>
	/// Disabling returns content to the position from Init; before Init that is the zero vector.
	/// </summary>
	void OnDisable()
	{
		ResetScroll();
	}

	public void ResetScroll()
	{
		content.localPosition = initLocalPosition;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!initialized || paused){
			return;
		}

		velocity = Vector3.zero;
		accel= Vector3.zero;

		// lastMarkTime is refreshed on every drag event, so release speed uses only the final
		// step.
		lastMarkTime = Time.time;

		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		lastPoint = worldCamera.ScreenToWorldPoint(screenPoint);

		if (onBeginDragCallback != null)
		{
			onBeginDragCallback();
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!initialized || paused){
			return;
		}

		lastMarkTime = Time.time;

		
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		screenPoint = worldCamera.ScreenToWorldPoint(screenPoint);
		
		deltaMovement = (screenPoint - lastPoint);
		deltaMovement.x *= moveX ?  1 : 0;
		deltaMovement.y *= moveY ?  1 : 0;

		Vector3 newPos = content.localPosition + deltaMovement * scrollSpeed;

		// Clamping happens before assignment, so content never leaves enabled limits while
		// dragging.
		newPos = ClampNewPosition( newPos );

		content.localPosition = newPos;
		lastPoint = screenPoint;
	}

	/// <summary>
	/// Each axis is clamped only when its flag is set; z is never changed.
	/// </summary>
	private Vector3 ClampNewPosition(Vector3 newPosition)
	{
		Vector3 finalPosition = newPosition;
		if (hasVerticalLimits){
			finalPosition.y = Mathf.Clamp(newPosition.y, verticalLimits.x, verticalLimits.y);
		}
		if (hasHorizontalLimits){
			finalPosition.x = Mathf.Clamp(newPosition.x, horizontalLimits.x, horizontalLimits.y);
		}
		return finalPosition;

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!initialized || paused){
			return;
		}

		// Time since the last OnDrag event, not since the drag began.
		float time = Time.time - lastMarkTime;
		
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		screenPoint = worldCamera.ScreenToWorldPoint(screenPoint);
		
		deltaMovement = (screenPoint - lastPoint);
		// Only vertical inertia is produced.
		deltaMovement.x =  0;

		// Speed from the final step; a 0.2 unit step with scrollSpeed 2 over 0.05 s gives 8 units
		// per second. Zero elapsed time gives no inertia.
		float speed = time > 0f ? Mathf.Abs((deltaMovement * scrollSpeed).y / time) : 0f;

		velocity.y = Mathf.Sign(deltaMovement.y) * speed;

		// Deceleration scales with speed, so any flick stops after about 1/decelerateSpeed
		// seconds; decelerateSpeed 4 stops it in 0.25 s.
		accel.y = -Mathf.Sign(deltaMovement.y) * decelerateSpeed * speed;

		if (onEndDragCallback != null)
		{
			onEndDragCallback();
		}
	}

	private void LateUpdate()
	{
		if (!initialized || paused){
			return;
		}

		velocity.x *= moveX ?  1 : 0;
		// Velocity on a disabled axis is discarded.
		velocity.y *= moveY ?  1 : 0;

		Vector3 currentPos = content.localPosition;
		currentPos += velocity * Time.deltaTime;
		// Clamping each frame holds content at a limit while remaining velocity decays.
		currentPos = ClampNewPosition( currentPos );

		content.localPosition = currentPos;

		velocity += accel * Time.deltaTime;
		// Keeps deceleration from reversing direction: a downward flick has upward acceleration
		// and stops at 0 instead of turning positive, and the opposite for upward flicks.
		velocity.y = (accel.y > 0) ? Mathf.Clamp(velocity.y,float.MinValue,0) : Mathf.Clamp(velocity.y,0,float.MaxValue);
	}

	public void Stop()
	{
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

	public Vector3 GetContentPosition()
	{
		return content.localPosition;
	}

	public void MoveContent(Vector3 newPos)
	{
		// Sets the position directly, without clamping.
		content.localPosition = newPos;
	}

	public Vector3 GetPositionAfterDisplacement(float displacementY)
	{
		Vector3 currentPos = content.localPosition;
		// y is measured from the lower vertical limit; limit -3 with displacement 2 gives -1.
		// Neither the result nor content is clamped or moved.
		currentPos.y = verticalLimits.x + displacementY;
		return currentPos;
	}
}
