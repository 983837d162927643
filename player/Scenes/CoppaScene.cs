/*
 * Builds the COPPA canvas with its COPPAController and wires it to the consent dialogue, the
 * player config and a popup. GameParts.Popup creates that popup inactive, with a fading animator.
 */
using UnityEngine;

// Build index 4: the COPPA consent: a dialogue, then the popup (accept, decline, privacy, terms).
public static partial class Scenes
{
    static void BuildCoppa()
    {
        Transform canvas = GameParts.Canvas("COPPA");
        COPPAController coppa = canvas.gameObject.AddComponent<COPPAController>();
        coppa.initialDialogue = Build.Asset<Dialogue>("Dialogues/COPPA");
        coppa.playerConfig = GameParts.PlayerConfig;
        coppa.dialogueController = GameParts.Dialogue(canvas);

        PopUp_Coppa popup = coppa.popUpCoppa = GameParts.Popup<PopUp_Coppa>("PopUp_Coppa", canvas);
        Build.LocalizedLabel("lbTitle", popup.transform, "str_coppa_title");
        Build.LocalizedLabel("lbBody", popup.transform, "str_coppa_body");
        // Each button's caption is named after the button ("btAccept" gives "lbAccept"), and each
        // button calls one of the popup's own methods.
        Build.Button("btAccept", popup.transform, popup.Yes, "str_coppa_yes");
        Build.Button("btDecline", popup.transform, popup.No, "str_coppa_no");
        Build.Button("btPrivacy", popup.transform, popup.GoToPrivacyPolicy, "str_coppa_privacy");
        Build.Button("btTerms", popup.transform, popup.GoToTerms, "str_coppa_terms");
    }
}
