/*
 * Forwards any click on this UI area to the results screen so its animations are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkipZone : MonoBehaviour, IPointerClickHandler
{
    public MatchResultControllerUI matchControllerUI;

    public void OnPointerClick(PointerEventData eventData)
    {
        matchControllerUI.SkipAnimations();
    }
}
