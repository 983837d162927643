using UnityEngine;
using UnityEngine.UI;

// Small builders shared by the boot, COPPA and game scenes and the game's prefabs: canvases, popups, dialogues, animator tables.
public static class GameParts
{
    public static PlayerConfigModule PlayerConfig => Build.Asset<PlayerConfigModule>("Modules/PlayerConfigModule");

    public static AudioSource AudioSourceOf(string name, Transform parent)
    {
        AudioSource source = Build.Add<AudioSource>(name, parent);
        source.playOnAwake = false;
        return source;
    }

    public static AudioSourceController AudioSourceControllerOf(string name, Transform parent)
    {
        AudioSource source = AudioSourceOf(name, parent);
        AudioSourceController controller = source.gameObject.AddComponent<AudioSourceController>();
        controller.audioSource = source;
        return controller;
    }

    // A UI root: Canvas + GraphicRaycaster (what `tap` checks).
    public static Transform Canvas(string name, Transform parent = null, bool active = true)
    {
        Canvas canvas = Build.Add<Canvas>(name, parent, active);
        canvas.gameObject.AddComponent<GraphicRaycaster>();
        return canvas.transform;
    }

    // Hidden -> SHOW -> Show -> Shown; HIDE -> Hide -> Hidden. The clips fade the object's CanvasGroup.
    static AnimatorController ShowHide() => new AnimatorController()
        .State("Hidden", 0f).State("Show", 0.3f, "Shown").State("Shown", 0f).State("Hide", 0.3f, "Hidden")
        .Trigger("SHOW", "Show").Trigger("HIDE", "Hide").Behaviour("Hidden", A(0f)).Behaviour("Show", A(1f)).Behaviour("Hide", A(0f));

    // What a clip animates that `show` can see: the alpha of the animator's CanvasGroup, set on entering the state.
    public class Alpha : StateMachineBehaviour
    {
        public float alpha;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.GetComponent<CanvasGroup>().alpha = alpha;
    }

    static Alpha A(float alpha)
    {
        Alpha behaviour = ScriptableObject.CreateInstance<Alpha>();
        behaviour.alpha = alpha;
        return behaviour;
    }

    // An unscaled-time animator over a CanvasGroup that starts hidden.
    static Animator FadingAnimator(GameObject target, AnimatorController table)
    {
        target.AddComponent<CanvasGroup>().alpha = 0f;
        return Build.Animator(target, table, true);
    }

    // GenericPopup: SHOW / HIDE, and the ANIM_HidePopup state it waits for.
    public static T Popup<T>(string name, Transform parent) where T : GenericPopup
    {
        T popup = Build.Add<T>(name, parent, false);
        popup.graphicRaycaster = popup.gameObject.AddComponent<GraphicRaycaster>();
        popup.animator = FadingAnimator(popup.gameObject, new AnimatorController()
            .State("ANIM_Idle", 0f).State("ANIM_ShowPopup", 0.3f, "ANIM_PopupShown").State("ANIM_PopupShown", 0f).State("ANIM_HidePopup", 0.3f)
            .Trigger("SHOW", "ANIM_ShowPopup").Trigger("HIDE", "ANIM_HidePopup")
            .Behaviour("ANIM_Idle", A(0f)).Behaviour("ANIM_ShowPopup", A(1f)).Behaviour("ANIM_HidePopup", A(0f)));
        return popup;
    }

    // Speech bubble + characters; tap "touchZone" to go through the entries.
    public static DialogueController Dialogue(Transform parent)
    {
        DialogueController dialogue = Build.Add<DialogueController>("DialogueController", parent);
        dialogue.leftCharacterName = "Coach";
        dialogue.leftCharacterNameColor = Color.white;
        dialogue.rightCharacterName = "Neon";
        dialogue.rightCharacterNameColor = Color.white;
        dialogue.touchZone = Build.Add<Image>("touchZone", dialogue.transform, false);

        SpeechBubbleController bubble = Build.Add<SpeechBubbleController>("SpeechBubble", dialogue.transform);
        bubble.animator = FadingAnimator(bubble.gameObject, new AnimatorController()
            .State("Hidden", 0f).State("Show", 0.3f, "Shown", "SFX_Pop", "EntryShowed").State("Shown", 0f)
            .State("NextOut", 0.15f, "NextIn", "UpdateVisuals").State("NextIn", 0.15f, "Shown", "EntryShowed").State("Hide", 0.3f, "Hidden")
            .Trigger("SHOW", "Show").Trigger("NEXT_DIALOGUE", "NextOut").Trigger("HIDE", "Hide")
            .Behaviour("Hidden", A(0f)).Behaviour("Show", A(1f)).Behaviour("Hide", A(0f)));
        Build.Fill(bubble);

        CharactersDialogueController characters = Build.Add<CharactersDialogueController>("Characters", dialogue.transform);
        characters.animator = FadingAnimator(characters.gameObject, ShowHide());
        Build.Fill(characters);
        dialogue.speechBubbleController = bubble;
        dialogue.charactersDialogueController = characters;
        return dialogue;
    }

    public static AnimationCurve Linear => new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));

    public static Sprite[] Sprites(string name, int count = 2)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite { name = name + "_" + i };
        return sprites;
    }

    // A StatesSpriteAnimation (and its SpriteRenderer) on the object; "A>B" is state A going on to B. The first state is the initial one.
    public static StatesSpriteAnimation States(GameObject target, params string[] states)
    {
        StatesSpriteAnimation animation = target.AddComponent<StatesSpriteAnimation>();
        animation.spriteRenderer = target.GetComponent<SpriteRenderer>() ?? target.AddComponent<SpriteRenderer>();
        animation.frameTime = 0.1f;
        animation.states = System.Array.ConvertAll(states, s => new AnimationState
        {
            state = s.Split('>')[0], nextStateID = s.Contains(">") ? s.Split('>')[1] : "", frameTime = 0.1f,
            frames = Sprites(target.name + "_" + s.Split('>')[0]), audioEffectsByFrame = new AnimationState.SFXByFrame[0]
        });
        animation.initialState = animation.states[0].state;
        return animation;
    }

    // Trigger colliders: pairs of (centre, size).
    public static void Boxes(GameObject target, params Vector3[] centreAndSize)
    {
        for (int i = 0; i + 1 < centreAndSize.Length; i += 2)
        {
            BoxCollider box = target.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = centreAndSize[i];
            box.size = centreAndSize[i + 1];
        }
    }

    // A results section: hidden Idle -> trigger -> state (stays, normalizedTime past 1); SKIP jumps to the end, shown.
    public static Animator OneShot(GameObject target, string trigger, string state, float length = 0.5f) => FadingAnimator(target, new AnimatorController()
        .State("Idle", 0f).State(state, length).State("Skipped", 0f).Trigger(trigger, state).Trigger("SKIP", "Skipped")
        .Behaviour("Idle", A(0f)).Behaviour(state, A(1f)).Behaviour("Skipped", A(1f)));

    // CustomScreen (or subclass) with its CanvasGroup and FadeUI; hidden ones start transparent and let taps through.
    public static T Screen<T>(string name, Transform parent, bool visible) where T : CustomScreen
    {
        T screen = Build.Add<T>(name, parent);
        screen.canvasGroup = screen.gameObject.AddComponent<CanvasGroup>();
        screen.canvasGroup.alpha = visible ? 1f : 0f;
        screen.canvasGroup.blocksRaycasts = screen.canvasGroup.interactable = visible;
        screen.fadeUI = screen.gameObject.AddComponent<FadeUI>();
        return screen;
    }

    // A cinematic shot; `duration` 0 stays until the next sequence (the clash shot).
    public static CinematicShot Shot(string name, Transform parent, float duration)
    {
        CinematicShot shot = Build.Add<CinematicShot>(name, parent, false);
        shot.duration = duration;
        return shot;
    }

    // The clash ball: red/green; while green, "lbGreenBall" shows (tap the clash zone then).
    public static BallBehaviourInClash Ball(Transform shot)
    {
        BallBehaviourInClash ball = Build.Add<BallBehaviourInClash>("clashBall", shot);
        ball.statesSpriteAnimation = States(ball.gameObject, "RED", "GREEN");
        GameObject green = Build.Obj("greenBall", ball.transform, false);
        Build.Label("lbGreenBall", green.transform, "GREEN");
        ball.greenBallElementsToDeactivate = new[] { green };
        return ball;
    }
}
