/*
 * Moves the GUI camera between screens, either by snapping or through a 0.25 s animated
 * transition, and plays the screen-pass sound. After an animated move, it resets the previous
 * screen, shows the new one and raises OnScreenTransition with that screen's type.
 */
using System.Collections;
using UnityEngine;

public class GUICamera : MonoBehaviour
{
    public delegate void OnScreenTransitionCallback(ScreenData.Screen currentScreen);
    public static event OnScreenTransitionCallback OnScreenTransition;

    public TransitionTo transitionTo;

    private AbstractScreen previousScreen;
    private AbstractScreen screenDst;
    private bool goDirectly;

    public void GoTo(AbstractScreen screenDst, AbstractScreen previousScreen, bool goDirectly, ref bool firstClickPassed)
    {
        this.previousScreen = previousScreen;
        this.screenDst = screenDst; 
        this.goDirectly = goDirectly; 

        // The first call, while firstClickPassed is false, waits five frames before moving. The
        // ref flag is then set so later calls move at once.
        if(firstClickPassed)
            _Go();
        else
            StartCoroutine(WaitFrames(5, _Go));

        firstClickPassed = true; 
    }

    private void _Go()
    {
        Vector3 newPos = screenDst.transform.localPosition;
        // Keeps the camera's own depth and takes only x and y from the target screen.
        newPos.z = transform.localPosition.z;
        screenDst.ResetScreen();
        // A direct move skips TransitionEndCallback, so the previous screen is not reset,
        // ShowScreen is not called and no event fires.
        if (goDirectly)
            transitionTo.transform.localPosition = newPos;
        else
            transitionTo.GoTo(transform.localPosition, newPos, 0.25f, TransitionEndCallback);

        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_PASS_SCREEN);
    }

    private void TransitionEndCallback()
    {
        previousScreen.ResetScreen();
        screenDst.ShowScreen();

        if (OnScreenTransition != null) {
            OnScreenTransition.Invoke(screenDst.GetTypeScreen());
        }
    }

    IEnumerator WaitFrames(int frames, System.Action action)
    {
		for (int i = 0; i < frames; ++i)
			yield return null;

        action.Invoke();
    }
}
