using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The game's prefabs: the gameplay tutorial and, for each tournament's gameplay configuration, its four cinematic shots.
public static partial class Scenes
{
    static void RegisterGamePrefabs()
    {
        Resources.RegisterPrefab("Prefabs/TutorialGameplay", BuildTutorialGameplay);
        foreach (string file in Directory.GetFiles(Path.Combine(Resources.rootFolder, "Tournaments", "GameplayConfiguration"), "*.json"))
        {
            string id = Path.GetFileNameWithoutExtension(file);
            // (shot, duration, label key): the goalkeeper's clash shot stays (0) and carries the ball.
            foreach (var (shot, duration, key) in new[] { ("GoalkeeperSuccess", 1f, "str_gameplay_goal"), ("GoalkeeperFailure", 1f, null),
                ("ClashGoalkeeper", 0f, null), ("Versus", 1.5f, "str_gameplay_versus") })
            {
                string name = id + "_" + shot;
                Resources.RegisterPrefab("Prefabs/Cinematics/" + name, () =>
                {
                    CinematicShot cinematicShot = GameParts.Shot(name, null, duration);
                    if (duration == 0f)
                        GameParts.Ball(cinematicShot.transform);
                    if (key != null)
                        Build.LocalizedLabel(key == "str_gameplay_goal" ? "lbGoal" : "lbVersus", cinematicShot.transform, key);
                    return cinematicShot.gameObject;
                });
            }
        }
    }

    // Instantiated by GameController while the game tutorial is not passed: hand, arrow, fade and the dialogues ("touchZone" to go on).
    static GameObject BuildTutorialGameplay()
    {
        Transform root = GameParts.Canvas("TutorialGameplay", null, false);
        GameplayTutorialController tutorial = root.gameObject.AddComponent<GameplayTutorialController>();
        tutorial.tutorialDialogueEntries = new TutorialDialogueGameplay[5];
        for (int i = 0; i < tutorial.tutorialDialogueEntries.Length; i++)
            tutorial.tutorialDialogueEntries[i] = Build.Asset<TutorialDialogueGameplay>("Dialogues/GameplayTutorial" + (i + 1));
        tutorial.spTutorialFade = Build.Panel("spTutorialFade", root, false).GetComponent<Image>();
        tutorial.spTutorialFade.gameObject.AddComponent<TutorialFade>();
        tutorial.tutorialArrow = Build.Obj("tutorialArrow", root, false);
        tutorial.tutorialHand = Build.Animator(Build.Obj("tutorialHand", root, false), new AnimatorController().State("ANIM_Hand_Drag", 1f, "ANIM_Hand_Drag"), true);
        tutorial.dialogueController = GameParts.Dialogue(root);
        return root.gameObject;
    }
}
