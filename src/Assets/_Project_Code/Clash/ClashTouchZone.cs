/*
 * Forwards a tap to ClashControllerUI.CheckBallState, then ignores taps until clickTimer calls
 * ReadyForClick; Update advances that timer each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClashTouchZone : MonoBehaviour, IPointerDownHandler
{
	public ClashControllerUI clashControllerUI;
	public RealTimeTimer clickTimer;
	private bool readyForClick;

    private void Start()
    {
        clickTimer.Init(ReadyForClick);
    }

    public void OnPointerDown(PointerEventData eventData)
	{
		if (readyForClick)
		{
			clashControllerUI.CheckBallState();
			// readyForClick starts false, so even the first tap has to wait for the timer to fire
			// once.
			readyForClick = false;
			clickTimer.ResetTimer();
		}
	}

	void ReadyForClick()
	{
		readyForClick = true;
	}
	
	private void Update()
	{
		clickTimer.Update(Time.deltaTime);
	}
}
