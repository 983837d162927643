/*
 * Watches the frame rate from Start onward. Once frames under fpsThreshold add up to more than
 * timeThreshold seconds, it shows the downgrade popup, freezes game time and disables itself.
 * Checking stops while the app is paused and resumes ten frames after it returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialFPSChecker : MonoBehaviour
{
	public int fpsThreshold = 25;

	public float timeThreshold = 5f;

	private float timeUnderThreashold;

	private bool checkingFPS;

	public PopUp_Downgrade popupDowngrade;

	private void Start()
	{
		checkingFPS = true;
	}

	private void OnApplicationPause(bool pause)
	{		
		if(pause) 
		{
			checkingFPS = false;
		}	
		else 
		{
			// The long frames just after resuming are left out of the count.
			StartCoroutine(WaitFrames(10, () =>
			{
				checkingFPS = true;
			}));
		}
	}

	void Update()
	{
		if(checkingFPS)
		{
			// Unscaled delta keeps the measure valid even at timeScale 0. For example, a 0.05 s
			// frame gives 20 fps, which is below 25 and adds 0.05 to the total.
			int fps = (int)(1f / Time.unscaledDeltaTime);

			if(fps < fpsThreshold)
			{
				timeUnderThreashold += Time.unscaledDeltaTime;
			}

			// The total counts every slow frame seen while checking, not only consecutive ones. At
			// the default 5 s, it takes about a hundred 0.05 s frames to cross it.
			if(timeUnderThreashold > timeThreshold)
			{
				popupDowngrade.gameObject.SetActive(true);
				Time.timeScale = 0f;
				gameObject.SetActive(false);
				Singleton<AnalyticsManager>.instance.LogPopUpLowGraphicsShown();
			}
		}
	}


	private IEnumerator WaitFrames(int frames, System.Action action)
	{		
		for(int i = 0; i < frames ; ++i)
		{
			yield return null;
		}
		action();
	}
}
