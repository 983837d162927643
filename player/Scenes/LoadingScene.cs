/*
 * Builds the loading screen's object tree: a Screen_Loading root with a canvas and the camera that
 * canvas renders through. The canvas holds a raycaster, a fade group, a background image, a
 * percentage label and a spinning ball.
 */
using UnityEngine;
using UnityEngine.UI;

// Build index 3: the loading screen, which moves itself to DontDestroyOnLoad and covers every later scene change.
public static partial class Scenes
{
    static void BuildLoading()
    {
        Transform root = Build.Obj("LoadingScreen").transform;
        Screen_Loading screen = root.gameObject.AddComponent<Screen_Loading>();
        Canvas canvas = Build.Add<Canvas>("Canvas", root);
        canvas.gameObject.AddComponent<GraphicRaycaster>();
        screen.canvasGroup = canvas.gameObject.AddComponent<CanvasGroup>();
        // Alpha starts at 0, so the screen stays invisible until its fade raises it.
        screen.canvasGroup.alpha = 0f;
        screen.fade = canvas.gameObject.AddComponent<FadeUI>();
        screen.spBackground = Build.Add<Image>("spBackground", canvas.transform);
        screen.backgroundImages = new[] { new Sprite { name = "loading_bg_01" }, new Sprite { name = "loading_bg_02" } };
        screen.lbPercentage = Build.Label("lbPercentage", canvas.transform, "0%");
        screen.ballUIController = Build.Add<BallUIController>("ballUIController", canvas.transform);
        screen.ballUIController.ballMaterial = new Material { name = "LoadingBall" };
        screen.ballUIController.maxRotationSpeed = 360f;
        screen.ballUIController.accelRotation = 180f;
        screen.cam = Build.Add<Camera>("cam", root);
        // Ties the canvas to the camera created in the step above, so that step must come first.
        canvas.worldCamera = screen.cam;
    }
}
