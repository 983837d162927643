/*
 * Builds the open-boosters screen, the card-flipping popup and the album screen. The top pack sits
 * under the packs-available group with a drag controller and a 2D trigger box, and the open zone
 * above it has its own trigger box; the pack links to the zone, the screen and the pack info. The
 * flipping popup is built from BuildRewardPopups and holds five plain face-down cards plus one
 * video card. The album lays out six entries in a grid, each with its own indexed labels and a
 * shared card prefab.
 */
using UnityEngine;
using UnityEngine.UI;

// Open boosters (the top pack dragged into the open zone, then the face-down cards flipped by tap) and the album.
public static partial class Scenes
{
    static Screen_OpenPack BuildOpenPackScreen()
    {
        Screen_OpenPack screen = MenuParts.Screen<Screen_OpenPack>("OpenBoosters", "str_boosters_title");
        // This finds the back button MenuParts.Screen created as btBack + name, which exists only
        // because this screen is not the first one added.
        screen.openPacksBackButton = screen.transform.Find("btBackOpenBoosters");
        screen.openPacksFade = Build.Panel("openPacksFade", screen.transform, false);
        PacksInfoUI info = screen.boostersInfoUI = Build.Add<PacksInfoUI>("boostersInfo", screen.transform);
        info.cardsProgression = MenuParts.CardsProgression;
        info.lbAmountPackages = Build.Label("lbAmountPackages", info.transform);
        info.packsEmpty = Build.Obj("packsEmpty", info.transform);
        Build.LocalizedLabel("lbPacksEmpty", info.packsEmpty.transform, "str_boosters_none");
        info.packsAvailable = Build.Obj("packsAvailable", info.transform);
        // The screen's boostersAvailables is the same transform as the info's packsAvailable
        // group, and the top pack is created under that group below.
        screen.boostersAvailables = info.packsAvailable.transform;

        // Both 2D triggers: the pack (1 x 1.4 at y -1) enters the zone (3 x 2 at y 1.5) once dragged up ~150 px or more.
        OpenPackZoneUI zone = Build.Obj("openPackZone", screen.transform).AddComponent<OpenPackZoneUI>();
        zone.myRectTransform = zone.gameObject.AddComponent<RectTransform>();
        zone.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        Trigger(zone.gameObject, new Vector2(3f, 2f));
        screen.openPackZone = zone.transform;

        PackCardsUI pack = Build.Obj("topPack", info.packsAvailable.transform).AddComponent<PackCardsUI>();
        // The zone keeps the pack's RectTransform as topPack and the pack keeps the zone as
        // openPackZoneUI, so each side can reach the other.
        zone.topPack = pack.gameObject.AddComponent<RectTransform>();
        pack.transform.localPosition = new Vector3(0f, -1f, 0f);
        pack.gameObject.AddComponent<Image>();
        Trigger(pack.gameObject, new Vector2(1f, 1.4f));
        pack.cardsProgression = info.cardsProgression;
        pack.openPackZoneUI = zone;
        pack.screen_openPack = screen;
        pack.packsInfoUI = info;
        // The drag controller moves the pack on both axes and works with the GUI camera from
        // MenuParts.guiCam, so BuildMainMenu must set that camera first.
        TouchControllerVelocity drag = pack.touchController = pack.gameObject.AddComponent<TouchControllerVelocity>();
        drag.content = pack.transform;
        drag.worldCamera = MenuParts.guiCam;
        drag.moveX = drag.moveY = true;
        drag.scrollSpeed = 1f;
        return screen;
    }

    static void Trigger(GameObject g, Vector2 size)
    {
        // The BoxCollider2D keeps its default zero offset, so the trigger box is centred on the
        // object.
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
    }

    // The flipping popup (not under a screen: the reward popup opens it on the main screen too): face-down cards
    // "reverseCard0".."4" and "reverseVideoCard" (a rewarded video flips it and adds it), then "btDone".
    static PopUp_OpenPack BuildOpenPackPopup(Screen_OpenPack screen, Transform parent)
    {
        // The chained assignment stores the popup on the screen as flipCardZone, which is how the
        // accumulated rewards popup finds it.
        PopUp_OpenPack popup = screen.flipCardZone = Build.Add<PopUp_OpenPack>("popupOpenPack", parent);
        popup.cardsProgression = MenuParts.CardsProgression;
        popup.albumCardSpritePrefab = Build.Asset<AlbumCardSprite>("Prefabs/AlbumCardSprite");
        popup.cam = Build.Add<Camera>("openPackCam", popup.transform, false);
        // Both alpha curves are linear ramps from 0 at time 0 to 1 at time 1.
        popup.alphaCurveBackFace = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        popup.alphaCurveFrontFace = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        // There are three states: the SHOW_CARDS trigger leads to ShowCards and
        // SHOW_CARDS_NO_BOOSTER leads to ShowCardsNoBooster.
        popup.animator = Build.Animator(popup.gameObject, new AnimatorController().State("Idle", 0f).State("ShowCards", 0.5f)
            .State("ShowCardsNoBooster", 0.5f).Trigger("SHOW_CARDS", "ShowCards").Trigger("SHOW_CARDS_NO_BOOSTER", "ShowCardsNoBooster"));
        popup.booster = Build.Obj("booster", popup.transform);
        popup.boosterOpened = Build.Obj("boosterOpened", popup.transform);
        popup.reversedCards = new ReverseCard[5];
        // Cards are named reverseCard0 to reverseCard4 and built with video false; only the video
        // card gets true.
        for (int i = 0; i < popup.reversedCards.Length; i++)
            popup.reversedCards[i] = ReverseCardOf("reverseCard" + i, popup.transform, false);
        popup.reversedVideoCard = ReverseCardOf("reverseVideoCard", popup.transform, true);

        UI_FlippingCards ui = popup.uiFlippingCards = Build.Add<UI_FlippingCards>("uiFlippingCards", popup.transform, false);
        ui.openPackScreen = popup;
        // btDone calls BackToMenu and is switched off right after it is created.
        ui.btDone = Build.Button("btDone", ui.transform, ui.BackToMenu, "str_popup_ok").gameObject;
        ui.btDone.SetActive(false);
        return popup;
    }

    // Its texts ("lbReverseCard0Title", ...) show once flipped (their CanvasGroup's alpha goes 0 -> 1).
    static ReverseCard ReverseCardOf(string name, Transform parent, bool video)
    {
        ReverseCard card = Build.Add<ReverseCard>(name, parent, false);
        // Apart from the name, isVideoCard is the only value that differs between the video card
        // and the others.
        card.isVideoCard = video;
        card.flippedCardParent = Build.Obj("flippedCardParent", card.transform);
        card.backFace = Build.Add<SpriteRenderer>("backFace", card.transform);
        card.videoCardParticles = Build.Add<ParticleSystem>("videoCardParticles", card.transform, false);
        card.cardTextCanvas = Build.Add<CanvasGroup>("cardTextCanvas", card.transform);
        // The first letter is upper-cased to form the label prefix: reverseCard0 gives
        // lbReverseCard0, so its labels are lbReverseCard0Number, lbReverseCard0Title and
        // lbReverseCard0Rarity.
        card.cardText = MenuParts.CardText("cardText", "lb" + char.ToUpper(name[0]) + name.Substring(1), card.cardTextCanvas.transform);
        return card;
    }

    // The album: 6 entries a page ("albumEntry0".."5", tapped for the details), next/previous page, the card details.
    static void BuildAlbumScreen()
    {
        Screen_Album screen = MenuParts.Screen<Screen_Album>("Album", "str_album_title");
        screen.cardsDatabase = MenuParts.CardsDb;
        screen.cardsProgression = MenuParts.CardsProgression;
        Album album = screen.album = Build.Add<Album>("album", screen.transform);
        album.showPageTimer.timer = 0.3f;
        album.cardsDatabase = screen.cardsDatabase;
        album.cardsProgression = screen.cardsProgression;
        // The turn state takes its name from Album.TURN_PAGE_STATE, so the animator and Album use
        // the same string.
        album.pageAnimator = Build.Animator(Build.Obj("pageAnimator", album.transform),
            new AnimatorController().State("Idle", 0f).State(Album.TURN_PAGE_STATE, 0.4f, "Idle"));
        screen.albumGrid = Build.Add<GridLayoutGroup>("albumGrid", album.transform);
        album.albumEntries = new AlbumEntryUI[6];
        // fxEntries is sized from albumEntries, so both arrays have the same length and index i
        // refers to the same entry in each.
        album.fxEntries = new GameObject[album.albumEntries.Length];
        // The card prefab is loaded once and handed to all six entries.
        AlbumCardUI cardPrefab = Build.Asset<AlbumCardUI>("Prefabs/AlbumCardUI");
        for (int i = 0; i < album.albumEntries.Length; i++)
        {
            AlbumEntryUI entry = album.albumEntries[i] = Build.Add<AlbumEntryUI>("albumEntry" + i, screen.albumGrid.transform);
            entry.gameObject.AddComponent<Image>();
            entry.gameObject.AddComponent<Button>().onClick.AddListener(entry.ShowDetails);
            entry.screenAlbum = screen;
            entry.albumCardPrefab = cardPrefab;
            entry.cardParent = Build.Obj("cardParent", entry.transform);
            entry.cardsAmountSticker = Build.Obj("cardsAmountSticker", entry.transform, false);
            // Label names carry the index i so each entry's labels are distinct; the fourth entry,
            // for example, gets lbCardsAmount3 and lbEntry3Number.
            entry.lbCardsAmount = Build.Label("lbCardsAmount" + i, entry.cardsAmountSticker.transform);
            entry.lbNotAvailableNumber = Build.Label("lbEmptyNumber" + i, entry.transform);
            entry.cardText = MenuParts.CardText("cardText", "lbEntry" + i, entry.transform);
            entry.newCardExclamation = MenuParts.Exclamation("exNewCard" + i, entry.transform);
            album.fxEntries[i] = Build.Obj("fxEntry", entry.transform, false);
            // Each entry also goes into the screen's own albumEntries list, alongside the album's
            // array.
            screen.albumEntries.Add(entry);
        }
        screen.btPreviousPage = Build.Button("btPreviousPage", screen.transform, screen.PreviousPage).gameObject;
        screen.btNextPage = Build.Button("btNextPage", screen.transform, screen.NextPage).gameObject;
        // The next-page mark is a child of the next-page button.
        album.nextPageExclamation = MenuParts.Exclamation("exNextPage", screen.btNextPage.transform);
        CardDetails details = album.cardDetails = Build.Add<CardDetails>("cardDetails", screen.transform, false);
        details.gameObject.AddComponent<Image>();
        details.cardInfo = MenuParts.CardInfo("cardInfo", "lbDetails", details.transform);
    }
}
