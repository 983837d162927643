/*
 * Forwards a tap on the intro area to the intro controller, which hides this zone once the
 * transition starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchZoneIntroGameplay : MonoBehaviour, IPointerClickHandler
{
    public IntroGameplayController introGameplayController;

    public void OnPointerClick(PointerEventData eventData)
    {
        this.introGameplayController.StartGameplayTransition();
    }
}
