/*
 * Gives the on-screen back button a pressed look and a click sound on pointer down. On pointer up
 * it restores the released look and runs the shared back-button action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackButtonUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Local position and scale applied to the button image, set in the inspector for each state.
    /// </summary>
    [System.Serializable]
    public class State
    {
        public Vector3 localPosition;
        public Vector3 localScale;
    }

    [SerializeField]
    private Image spPushButton;

    [SerializeField]
    private State pressed;
    [SerializeField]
    private State released;

    public void OnPointerDown(PointerEventData eventData)
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_BUTTON_CLICK);
        spPushButton.transform.localPosition = pressed.localPosition;
        spPushButton.transform.localScale = pressed.localScale;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        spPushButton.transform.localPosition = released.localPosition;
        spPushButton.transform.localScale = released.localScale;
        Singleton<Backbutton>.instance.ExecuteBackButton();

    }
}
