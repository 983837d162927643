/*
 * Consent popup whose buttons report to the COPPA controller set in Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp_Coppa : GenericPopup
{
    private COPPAController coppaController;

    public void Init(COPPAController coppaController)
    {
        Init();
        this.coppaController = coppaController;
    }

    public void Yes()
    {
        // Accept runs only after the hide finishes, while No declines at once without hiding.
        Hide(ClosePopupCallback);
    }

    void ClosePopupCallback()
    {
        coppaController.Accept();
    }

    public void No()
    {
        coppaController.Decline();
    }

    public void GoToPrivacyPolicy()
    {
        Application.OpenURL("https://www.obririo.com/privacy");
    }

    public void GoToTerms()
    {
        Application.OpenURL("https://www.obririo.com/terms");
    }
}
