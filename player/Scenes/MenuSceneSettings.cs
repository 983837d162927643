/*
 * Builds the settings screen, whose language, graphics and mute buttons call Screen_Settings
 * methods and hold their labels and icons. It also builds the debug screen, which pairs four
 * timeline assets with four timeline buttons. Both screens come from MenuParts.Screen, so each is
 * placed, titled and given a back button the same way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The settings (language, graphics, mute) and the DEBUG screen (SelectGoalkeeperScreen's timeline buttons).
public static partial class Scenes
{
    static void BuildSettingsScreen()
    {
        Screen_Settings screen = MenuParts.Screen<Screen_Settings>("Settings", "str_settings_title");
        screen.playerConfig = GameParts.PlayerConfig;
        // Each settings button gets a Screen_Settings method as its click action, and the helper
        // components and labels hang under the button.
        Button language = Build.Button("btLanguage", screen.transform, screen.NextLanguage);
        Build.LocalizedLabel("lbLanguageTitle", language.transform, "str_setting_language");
        screen.languageButtonUI = language.gameObject.AddComponent<LanguageButtonUI>();
        screen.languageButtonUI.lbLanguage = Build.Label("lbLanguage", language.transform);
        Button graphics = Build.Button("btGraphics", screen.transform, screen.LowHighGraphics);
        screen.lbLowGraphics = Build.Label("lbLowGraphics", graphics.transform);
        screen.spLowGraphics = Build.Add<Image>("spLowGraphics", graphics.transform);
        screen.spHighGraphics = Build.Add<Image>("spHighGraphics", graphics.transform);
        Button mute = Build.Button("btMute", screen.transform, screen.SetMute);
        screen.buttonMute = mute.gameObject.AddComponent<ButtonMute>();
        // This Color has three components, so alpha is 1, giving a grey at 0.4 per channel.
        screen.buttonMute.disabledColor = new Color(0.4f, 0.4f, 0.4f);
        screen.buttonMute.spIcon = Build.Add<Image>("spIcon", mute.transform);
        screen.buttonMute.lbVolume = Build.Label("lbVolume", mute.transform);
    }

    // The DEBUG screen (ScreenData prefab "Screen_Debug").
    static void BuildDebugScreen()
    {
        // The null title key means the debug screen gets no title label.
        Screen_Debug screen = MenuParts.Screen<Screen_Debug>("Debug", null);
        SelectGoalkeeperScreen select = screen.gameObject.AddComponent<SelectGoalkeeperScreen>();
        select.tournamentsDatabase = MenuParts.TournamentsDb;
        // The tournament list is taken from the database when the scene is built.
        select.tournaments = select.tournamentsDatabase.tournaments;
        string[] timelines = { "Tutorial", "Easy", "Medium", "Hard" };
        // timelines and timelineButtons are both built from the same name array, so index i of
        // each refers to the same timeline.
        select.timelines = Array.ConvertAll(timelines, name => Build.Asset<GameplayTimeline>("Timelines/" + name));
        select.timelineButtons = Array.ConvertAll(timelines, name =>
        {
            TimelineButton button = Build.Add<TimelineButton>("btTimeline" + name, screen.transform);
            button.gameObject.AddComponent<Image>();
            button.gameplayTimeline = Build.Asset<GameplayTimeline>("Timelines/" + name);
            button.selectGoalkeeperScreen = select;
            button.buttonText = Build.Label("lbTimeline" + name, button.transform);
            // SetupText gets the bare name, such as Easy, while the label itself is named
            // lbTimelineEasy.
            button.SetupText(name);
            return button;
        });
    }
}
