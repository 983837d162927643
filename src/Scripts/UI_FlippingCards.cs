/*
 * Shows the done button when flipping ends. Going back hides the popup, this object and the
 * button.
 */
using UnityEngine;

public class UI_FlippingCards : MonoBehaviour 
{
    public GameObject btDone;

    public PopUp_OpenPack openPackScreen;

    public void FlippingFinished()
    {
        btDone.gameObject.SetActive(true);
    }

    public void BackToMenu()
    {
        openPackScreen.Hide();
        gameObject.SetActive(false);
        btDone.SetActive(false);
    }
}
