/*
 * Moves the player by dragging and reports taps. OnPointerDown raises the static OnClick with the
 * screen position, and two clicks within timeBetweenTaps raise the static OnDoubleTap. Drag deltas
 * come from world points computed by worldCamera at depth 10.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using UnityEngine.EventSystems;


public class TouchController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler,  IPointerDownHandler
{
	public Camera worldCamera;
	public float rotationVelocity;

	public Transform player;

	public delegate void OnClickCallback(Vector2 screenPoint);
	/// <summary>
	/// Static, so every subscriber hears clicks from any instance.
	/// </summary>
	public static event OnClickCallback OnClick;

	public static event System.Action OnDoubleTap;
	private int currentTaps = 0;
	private float lastClickDoubleTapTime;
	private float tapTimer;
	public float timeBetweenTaps;
	public float timeForSwipe;


	private Vector3 lastPoint;


	public void OnBeginDrag(PointerEventData eventData)
	{
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		lastPoint = worldCamera.ScreenToWorldPoint(screenPoint);
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		screenPoint = worldCamera.ScreenToWorldPoint(screenPoint);

		Vector3 deltaMovement = (screenPoint - lastPoint);

		Vector3 newPos = player.localPosition + deltaMovement;
		// The player's y is kept, so the drag never moves it vertically.
		newPos.y = player.localPosition.y;
		player.localPosition = newPos;


		lastPoint = screenPoint;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		var screenPoint = new Vector3(eventData.position.x,eventData.position.y,10.0f);
		screenPoint = worldCamera.ScreenToWorldPoint(screenPoint);
	}


	public void OnPointerClick (PointerEventData eventData)
	{
		currentTaps++;

		// The first click only records its time; the next goes to CheckDoubleTap.
		if (currentTaps <= 1)
		{
			lastClickDoubleTapTime = Time.time;
		}
		else
		{
			CheckDoubleTap();
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (OnClick != null)
		{
			OnClick(eventData.position);
		}
	}
	

	private void CheckDoubleTap()
	{
		var delta = (Time.time - lastClickDoubleTapTime);
		
		if (delta <= timeBetweenTaps)
		{
			if (OnDoubleTap != null)
			{
				OnDoubleTap();
			}
		}
		// After a double tap the count restarts at 0; a slow second click becomes the new first
		// tap. With timeBetweenTaps 0.3, clicks at 1.0 and 1.2 fire OnDoubleTap, while clicks at
		// 1.0 and 1.5 do not, and 1.5 becomes the new reference.
		currentTaps = delta <= timeBetweenTaps ? 0 : 1;
		lastClickDoubleTapTime = Time.time;
	}
}
