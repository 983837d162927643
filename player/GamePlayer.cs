using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does for the game what the Unity player does for a built game: loads the scenes, runs the frame loop at a fixed
// step and passes the player's taps, drags and keys on.
public class GamePlayer
{
    /// <summary>
    /// The default of 1/30 s runs the loop at 30 frames per game second.
    /// </summary>
    public const float DEFAULT_STEP = 1f / 30f;

    public float frameStep;
    public bool quit { get; private set; }

    private int errorsShown;

    /// <summary>
    /// Engine.Reset must come first, so nothing is left from an earlier run. The data path is set
    /// before any scene loads so saves land in dataFolder. Wait(3f) runs 90 frames at the default
    /// step before the first command.
    /// </summary>
    public static GamePlayer Start(string dataFolder, float frameStep = DEFAULT_STEP)
    {
        Engine.Reset();
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = dataFolder;
        Scenes.Register();
        GamePlayer player = new GamePlayer();
        player.frameStep = frameStep;
        SceneManager.LoadScene((int)SceneLoader.SceneName.PRE_START);
        player.Wait(3f);
        return player;
    }

    public string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Minimum word counts: drag 4, tap and wait 2, the rest 1. An empty line stops at Length
        // == 0 before words[0] is read.
        if (words.Length == 0 || words.Length < (words[0] == "drag" ? 4 : words[0] == "tap" || words[0] == "wait" ? 2 : 1))
            return "Malformed command: " + line.Trim() + "\n";
        string result;
        switch (words[0])
        {
            case "tap": result = Tap(words[1]); break;
            case "drag": result = Drag(words[1], Number(words[2]), Number(words[3])); break;
            case "wait": Wait(Number(words[1])); result = ""; break;
            // One frame runs after the key press so the scene can react before the result is
            // returned.
            case "back": Input.PressKey(KeyCode.Escape); Frame(); result = ""; break;
            case "show": result = Show(); break;
            case "pause": Engine.SendApplicationPause(true); result = ""; break;
            case "resume": Engine.SendApplicationPause(false); Frame(); result = ""; break;
            case "quit": Engine.SendApplicationQuit(); quit = true; result = "Quit\n"; break;
            default: result = "Unknown command: " + words[0] + "\n"; break;
        }
        // Errors logged during the command are appended to its own result.
        return result + NewErrors();
    }

    public void Wait(float seconds)
    {
        // The half-step margin rounds to the nearest whole frame, so float drift cannot add one.
        // Wait(0.1) at 1/30 runs 3 frames. A zero or negative time runs none, and the loop stops
        // early once quit is set.
        for (float t = 0; t < seconds - frameStep / 2 && !quit; t += frameStep)
            Frame();
    }

    private void Frame()
    {
        Engine.Step(frameStep);
        if (Engine.quitRequested)
            quit = true;
    }

    /// <summary>
    /// Down, up, then click, all at screen centre. OnMouseDown reaches objects without UI handlers,
    /// and DontRequireReceiver lets objects lacking it pass silently.
    /// </summary>
    public string Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
            return "tap " + name + ": no active object of that name\n";
        string missed = Missed(target);
        if (missed != null)
            return "tap " + name + ": " + missed + "\n";

        PointerEventData data = new PointerEventData(null);
        data.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        data.pressPosition = data.position;
        Execute(target, data, ExecuteEvents.pointerDownHandler);
        Execute(target, data, ExecuteEvents.pointerUpHandler);
        Execute(target, data, ExecuteEvents.pointerClickHandler);
        target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        Frame();
        return "";
    }

    /// <summary>
    /// x and y are the total offset in screen pixels, spread over 10 frames. x = 100 moves 10 per
    /// step. No click is sent, as with a real drag.
    /// </summary>
    public string Drag(string name, float x, float y)
    {
        const int STEPS = 10;
        GameObject target = Find(name);
        if (target == null)
            return "drag " + name + ": no active object of that name\n";
        string missed = Missed(target);
        if (missed != null)
            return "drag " + name + ": " + missed + "\n";

        PointerEventData data = new PointerEventData(null);
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        data.position = start;
        data.pressPosition = start;
        Execute(target, data, ExecuteEvents.pointerDownHandler);
        Execute(target, data, ExecuteEvents.beginDragHandler);
        for (int i = 1; i <= STEPS; i++)
        {
            // Each point is computed from start, not added up, so step 10 ends exactly at start +
            // (x, y).
            Vector2 next = start + new Vector2(x, y) * i / STEPS;
            data.delta = next - data.position;
            data.position = next;
            Execute(target, data, ExecuteEvents.dragHandler);
            Frame();
        }
        Execute(target, data, ExecuteEvents.endDragHandler);
        Execute(target, data, ExecuteEvents.pointerUpHandler);
        Frame();
        return "";
    }

    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        List<string> scenes = new List<string>();
        foreach (SceneLoader.SceneName scene in Enum.GetValues(typeof(SceneLoader.SceneName)))
            if (SceneManager.GetSceneByBuildIndex((int)scene).isLoaded)
                scenes.Add(scene.ToString());
        sb.Append("scenes: ").Append(string.Join(", ", scenes)).Append('\n');

        DataManager dataManager = UnityEngine.Object.FindObjectOfType<DataManager>();
        if (dataManager != null)
            sb.Append("coins: ").Append(dataManager.playerEconomy.hc).Append("  packs: ").Append(dataManager.cardsProgressionModule.ownedPacks.Count).Append('\n');

        AbstractScreen screen = CurrentScreen();
        if (screen != null)
            sb.Append("screen: ").Append(screen.GetTypeScreen()).Append('\n');

        foreach (GameObject g in Engine.liveObjects)
        {
            Text text = g.GetComponent<Text>();
            // Each label sits on one output line, so newlines become spaces.
            if (text == null || !g.activeInHierarchy || string.IsNullOrEmpty(text.text) || !Visible(g))
                continue;
            AbstractScreen owner = g.GetComponentInParent<AbstractScreen>();
            if (owner != null && owner != screen)
                continue;
            sb.Append("  ").Append(g.name).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>
    /// The screen whose x/y position is nearest the GUI camera's transition target; z is ignored.
    /// On a tie the first screen in menu.screens wins. With no screens, or a missing camera or
    /// menu, it returns null.
    /// </summary>
    private static AbstractScreen CurrentScreen()
    {
        GUICamera guiCamera = UnityEngine.Object.FindObjectOfType<GUICamera>();
        MenuController menu = UnityEngine.Object.FindObjectOfType<MenuController>();
        if (guiCamera == null || menu == null)
            return null;
        Vector3 cam = guiCamera.transitionTo.transform.localPosition;
        AbstractScreen nearest = null;
        float best = float.MaxValue;
        foreach (AbstractScreen s in menu.screens)
        {
            Vector3 p = s.transform.localPosition;
            float d = (p.x - cam.x) * (p.x - cam.x) + (p.y - cam.y) * (p.y - cam.y);
            if (d < best)
            {
                best = d;
                nearest = s;
            }
        }
        return nearest;
    }

    private static GameObject Find(string name)
    {
        // When names repeat, the last active match in Engine.liveObjects wins.
        return Engine.liveObjects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    private static bool Visible(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f)
                return false;
        }
        return true;
    }

    // Why a pointer on the target would not reach it, as a device's raycast: null when it is hit.
    private static string Missed(GameObject target)
    {
        AbstractScreen screen = CurrentScreen();
        // The checks run in this order, so the first failing one names the reason.
        if (Blocked(target))
            return "blocked";
        if (!OnScreen(target, screen))
            return "not on screen";
        if (!Filmed(target))
            return "no active camera shows it";
        Graphic[] graphics = target.GetComponents<Graphic>();
        // An object with no Graphic passes, so collider-only targets can still take OnMouseDown.
        if (graphics.Length > 0 && !graphics.Any(g => g.enabled && g.raycastTarget))
            return "not a raycast target";
        GameObject panel = PanelOver(target, screen);
        return panel == null ? null : "under " + panel.name;
    }

    private static bool OnScreen(GameObject g, AbstractScreen screen)
    {
        AbstractScreen owner = g.GetComponentInParent<AbstractScreen>();
        // Nothing is filtered when no screen is current or the object belongs to no screen.
        return screen == null || owner == null || owner == screen;
    }

    // The camera of an object's rig: the first met on it or beside it, going up its parents.
    private static bool Filmed(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            Camera camera = t.GetComponent<Camera>();
            foreach (Transform child in t)
                camera = camera ?? child.GetComponent<Camera>();
            if (camera != null)
                return camera.isActiveAndEnabled;
        }
        // With no camera anywhere up the chain, the object counts as shown.
        return true;
    }

    // A full-screen raycast target drawn after the target (later in the hierarchy), outside it.
    private static GameObject PanelOver(GameObject target, AbstractScreen screen)
    {
        List<GameObject> order = new List<GameObject>();
        foreach (GameObject root in Engine.liveObjects)
            if (root.transform.parent == null)
                DrawOrder(root.transform, order);
        // Only objects after the target in depth-first order can cover it. The target's own
        // children are excluded because they are part of what is tapped.
        foreach (GameObject g in order.Skip(order.IndexOf(target) + 1))
        {
            Graphic graphic = g.GetComponent<Graphic>();
            RectTransform rect = g.transform as RectTransform;
            if (graphic != null && graphic.enabled && graphic.raycastTarget && rect != null && rect.sizeDelta.x >= Build.CANVAS_SIZE.x
                && rect.sizeDelta.y >= Build.CANVAS_SIZE.y && !g.transform.IsChildOf(target.transform) && OnScreen(g, screen) && Filmed(g) && !Blocked(g))
                return g;
        }
        return null;
    }

    private static void DrawOrder(Transform t, List<GameObject> order)
    {
        // An inactive object prunes its whole subtree, so the order holds only objects active in
        // the hierarchy.
        if (!t.gameObject.activeSelf)
            return;
        order.Add(t.gameObject);
        foreach (Transform child in t)
            DrawOrder(child, order);
    }

    private static bool Blocked(GameObject g)
    {
        bool raycasterFound = false;
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts)
                return true;
            GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
            // Only the nearest GraphicRaycaster counts; outer ones are not checked.
            if (raycaster != null && !raycasterFound)
            {
                raycasterFound = true;
                if (!raycaster.enabled)
                    return true;
            }
        }
        return false;
    }

    private static void Execute<T>(GameObject target, PointerEventData data, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        // Only the nearest object with a T handler receives the event. With none up the chain,
        // nothing is sent.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<T>() != null)
            {
                ExecuteEvents.Execute(t.gameObject, data, handler);
                return;
            }
        }
    }

    private string NewErrors()
    {
        StringBuilder sb = new StringBuilder();
        // errorsShown persists across commands, so each error is reported once.
        for (; errorsShown < Engine.errors.Count; errorsShown++)
            sb.Append("error: ").Append(Engine.errors[errorsShown].Message).Append('\n');
        return sb.ToString();
    }

    private static float Number(string s)
    {
        // The invariant culture means "0.5" parses the same under any locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
