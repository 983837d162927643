/*
 * Warns the player about a lack of money and offers a way to the caps store. Show registers
 * ClosePopUp with the back button. GoToStore hides the popup and runs the back button's action
 * when the hide ends, and it opens the store straight away without waiting.
 */
using UnityEngine;

public class PopUp_NotEnoughMoney : GenericPopup 
{
    public Screen_Store screenStore;

    public override void Show()
    {
        Singleton<Backbutton>.instance.AddAction(this.ClosePopUp);
        this.gameObject.SetActive(true);
        base.Show();
    }

    public void GoToStore()
    {
        this.Hide(Singleton<Backbutton>.instance.ExecuteBackButton);
        this.screenStore.GoToCapsStore();
    }

    public void ClosePopUp()
    {
        this.gameObject.SetActive(false);
    }
}
