/*
 * Builds the tournaments screen under MenuParts.menu and sizes everything from the tournaments
 * database, which must be loaded first. Each tournament gets an element 600 units below the
 * previous one inside a scrolling content, along with one locked-card entry per card needed to
 * unlock it. The details panel gets as many progress slices as the longest reward list among all
 * tournaments. The screen, list, details and progress views all share the menu's single
 * tournaments progression module.
 */
using UnityEngine;
using UnityEngine.UI;

// The tournaments screen: the list (one element a tournament, locked ones with the cards that unlock them) and the details.
public static partial class Scenes
{
    static void BuildTournamentsScreen()
    {
        MenuController menu = MenuParts.menu;
        Screen_Tournaments screen = MenuParts.Screen<Screen_Tournaments>("Tournaments", "str_tournaments_title");
        screen.tournamentsDatabase = MenuParts.TournamentsDb;
        screen.tournamentsProgression = menu.tournamentsProgressionModule;
        screen.topbarControllerUI = menu.topbarControllerUI;

        // The list scrolls vertically, 600 units a tournament (TournamentsControllerUI.GoToTournament).
        TournamentsControllerUI list = screen.tournamentsControllerUI = Build.Add<TournamentsControllerUI>("tournamentsList", screen.transform);
        list.tournamentsProgression = screen.tournamentsProgression;
        list.cardsProgressionModule = menu.cardsProgression;
        list.tournamentsDatabase = screen.tournamentsDatabase;
        list.screenTournaments = screen;
        string config = "Tournaments/VisualConfiguration/";
        // The tutorial tournament's visual config is loaded from the same folder as the others.
        list.tutorialTournamentVisualConfig = Build.Asset<TournamentVisualConfig>(config + screen.tournamentsDatabase.tutorialTournament.visualConfigurationName);
        TouchControllerVelocity scroll = list.touchController = list.gameObject.AddComponent<TouchControllerVelocity>();
        scroll.content = Build.Obj("tournamentsContent", list.transform).transform;
        scroll.moveY = scroll.hasVerticalLimits = true;
        // 1200 is two 600-unit steps, the offset of the third element.
        scroll.verticalLimits = new Vector2(0f, 1200f);
        scroll.scrollSpeed = 1f;
        scroll.decelerateSpeed = 2f;

        Tournament[] tournaments = screen.tournamentsDatabase.tournaments;
        list.tournamentElements = new TournamentElementUI[tournaments.Length];
        for (int i = 0; i < tournaments.Length; i++)
        {
            // Object names use 1-based numbers.
            string n = (i + 1).ToString();
            // Configs are appended in loop order, so entry i matches tournament i and
            // tournamentElements[i].
            list.tournamentsVisualConfigurations.Add(Build.Asset<TournamentVisualConfig>(config + tournaments[i].visualConfigurationName));
            TournamentElementUI element = list.tournamentElements[i] = Build.Add<TournamentElementUI>("tournament" + n, scroll.content);
            element.transform.localPosition = new Vector3(0f, -600f * i, 0f);
            // The button calls the element's own OpenTournament.
            element.btSelectTournament = Build.Button("btTournament" + n, element.transform, element.OpenTournament).GetComponent<Image>();
            element.lbTournamentTitle = Build.Label("lbTournamentTitle" + n, element.transform);
            element.spTournamentImage = Build.Add<Image>("spTournamentImage", element.transform);
            element.lbCompleted = Build.LocalizedLabel("lbCompleted" + n, element.transform, "str_completed");
            // UNLOCK and SKIP both enter ANIM_Unlock; ANIM_Locked has zero length and nothing
            // follows it.
            element.lockedAnimator = Build.Animator(element.gameObject, new AnimatorController()
                .State("ANIM_Locked", 0f).State("ANIM_Unlock", 0.5f).Trigger("UNLOCK", "ANIM_Unlock").Trigger("SKIP", "ANIM_Unlock"));

            // Locked: the cards to collect, each ticked ("...Owned" shown) once owned.
            TournamentLockedElementsUI locked = element.lockElements = Build.Add<TournamentLockedElementsUI>("lockElements" + n, element.transform);
            Build.LocalizedLabel("lbLocked" + n, locked.transform, "str_tournament_locked");
            // A tournament with an empty cardsToUnlock gets no card entries.
            locked.cardsLocked = new CardLockedUI[tournaments[i].cardsToUnlock.Length];
            for (int c = 0; c < locked.cardsLocked.Length; c++)
            {
                // For example, tournament 2, card 0 gives "lbLock2Card0" and the label
                // "lbLock2Card0Owned".
                string prefix = "lbLock" + n + "Card" + c;
                CardLockedUI card = locked.cardsLocked[c] = Build.Add<CardLockedUI>("cardLocked" + n + "_" + c, locked.transform);
                card.spUnlockedTick = Build.Add<Image>("spUnlockedTick", card.transform);
                Build.Label(prefix + "Owned", card.spUnlockedTick.transform, "owned");
                card.spCardImage = Build.Add<Image>("spCardImage", card.transform);
                card.cardText = MenuParts.CardText("cardText", prefix, card.transform);
            }
        }

        // The details: progress slices, the next match's and the tournament's rewards, "btPlay".
        TournamentDetailsUI details = screen.tournamentDetailsUI = Build.Add<TournamentDetailsUI>("tournamentDetails", screen.transform, false);
        details.tournamentProgresssion = screen.tournamentsProgression;
        details.screenTournaments = screen;
        details.spTournamentImage = Build.Add<Image>("spTournamentImage", details.transform);
        TournamentProgressUI progress = details.tournamentProgressUI = Build.Add<TournamentProgressUI>("tournamentProgress", details.transform);
        progress.tournamentProgresssion = screen.tournamentsProgression;
        progress.offTintColor = new Color(0.3f, 0.3f, 0.3f);
        progress.onTintColor = Color.white;
        progress.slicesContainer = Build.Obj("slicesContainer", progress.transform).AddComponent<RectTransform>();
        // For reward lists of lengths 3, 5 and 4, five slice images are built; if there are no
        // tournaments, none are.
        int slices = 0;
        foreach (Tournament t in tournaments)
            slices = System.Math.Max(slices, t.rewardsByLevel.Length);
        progress.progressSlices = new Image[slices];
        for (int i = 0; i < slices; i++)
        {
            GameObject slice = Build.Obj("slice" + i, progress.slicesContainer);
            slice.AddComponent<RectTransform>();
            progress.progressSlices[i] = slice.AddComponent<Image>();
        }

        // Two alternative reward groups are built here: "not completed" shows the next match's and
        // the tournament's rewards, and "completed" shows a single reward.
        details.tournamentNotCompletedRewards = Build.Obj("tournamentNotCompletedRewards", details.transform);
        Build.LocalizedLabel("lbNextMatchRewardTitle", details.tournamentNotCompletedRewards.transform, "str_tournament_next_match_reward");
        details.nextMatchRewardUI = MenuParts.NextReward("NextMatch", details.tournamentNotCompletedRewards.transform);
        Build.LocalizedLabel("lbTournamentRewardTitle", details.tournamentNotCompletedRewards.transform, "str_tournament_reward");
        details.tournamentRewardUI = MenuParts.NextReward("Tournament", details.tournamentNotCompletedRewards.transform);
        details.tournamentCompletedReward = Build.Obj("tournamentCompletedReward", details.transform);
        Build.LocalizedLabel("lbCompletedRewardTitle", details.tournamentCompletedReward.transform, "str_tournament_completed_reward");
        details.tournamentCompletedNextMatchRewardUI = MenuParts.NextReward("Completed", details.tournamentCompletedReward.transform);
        // Play calls the details panel's StartMatch.
        Build.Button("btPlay", details.transform, details.StartMatch, "str_tournament_play");
    }
}
