/*
 * Registers three prefab factories under resource paths, and each lambda builds an object tree and
 * returns its root GameObject. The tutorial factory wires in shared modules, a gift product, three
 * dialogue assets, a dialogue controller on its own canvas and two pointing hands. The two album
 * card factories each give a card only its collapsed sprite or image.
 */
using UnityEngine;
using UnityEngine.UI;

// The menu's prefabs: the menu tutorial (loaded through Tutorial/TutorialMenuResource) and the album's card views
// that PopUp_OpenPack and AlbumEntryUI instantiate.
public static partial class Scenes
{
    static void RegisterMenuPrefabs()
    {
        // MenuTutorialController finds the screens' references itself (OnEnable); tap "touchZone" through the dialogues.
        Resources.RegisterPrefab("Prefabs/TutorialMenu", () =>
        {
            MenuTutorialController tutorial = Build.Add<MenuTutorialController>("TutorialMenu");
            tutorial.playerConfigModule = GameParts.PlayerConfig;
            tutorial.dailyRewardModule = MenuParts.DailyRewards;
            tutorial.iapvcTutorialGift = Build.Asset<IAPVC_Product>("Store/BoostersGift");
            tutorial.dialogue1 = Build.Asset<Dialogue>("Dialogues/MenuTutorial1");
            tutorial.dialogue2 = Build.Asset<Dialogue>("Dialogues/MenuTutorial2");
            tutorial.dialogue3 = Build.Asset<Dialogue>("Dialogues/MenuTutorial3");
            Transform canvas = GameParts.Canvas("TutorialCanvas", tutorial.transform);
            tutorial.dialogueController = GameParts.Dialogue(canvas);
            // One animator controller with a single ANIM_Hand state is shared by both hands, and
            // both hands are created under the tutorial canvas.
            AnimatorController point = new AnimatorController().State("ANIM_Hand", 1f, "ANIM_Hand");
            tutorial.openBoosterHand = Build.Animator(Build.Obj("openBoosterHand", canvas, false), point);
            tutorial.getTicketHand = Build.Animator(Build.Obj("getTicketHand", canvas, false), point);
            return tutorial.gameObject;
        });

        Resources.RegisterPrefab("Prefabs/AlbumCardSprite", () =>
        {
            AlbumCardSprite card = Build.Add<AlbumCardSprite>("AlbumCardSprite");
            card.spCollapsedCardRenderer = Build.Add<SpriteRenderer>("spCollapsedCard", card.transform);
            // The new-card mark is a FadeSprite added on a SpriteRenderer child, so it fades a
            // sprite rather than a UI graphic.
            card.exclamationNewCard = Build.Add<SpriteRenderer>("exclamationNewCard", card.transform, false).gameObject.AddComponent<FadeSprite>();
            return card.gameObject;
        });

        Resources.RegisterPrefab("Prefabs/AlbumCardUI", () =>
        {
            AlbumCardUI card = Build.Add<AlbumCardUI>("AlbumCardUI");
            card.spCollapsedCard = Build.Add<Image>("spCollapsedCard", card.transform);
            return card.gameObject;
        });
    }
}
