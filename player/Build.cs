/*
 * Builds scene objects in code. Obj creates, parents and activates a GameObject, and the other
 * helpers put components on one made that way. Asset loads from Resources and stops the build when
 * an asset is missing. Fill uses reflection to give each empty reference field of a component a
 * new child. The class keeps no state apart from two read-only tables, so its helpers can be
 * called in any order. When a helper creates its object inactive, it adds the components to that
 * inactive object.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The inspector's part: makes GameObjects with the game's components and sets their fields as the editor would.
public static class Build
{
    /// <summary>
    /// Fill creates children only for fields whose declared type is exactly one of these.
    /// Array.IndexOf compares Type values for equality, so a field typed as a subclass, or as any
    /// other component, is left alone.
    /// </summary>
    private static readonly Type[] LEAF_TYPES =
    {
        typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Text), typeof(Image), typeof(Graphic),
        typeof(Animator), typeof(Camera), typeof(CanvasGroup), typeof(SpriteRenderer), typeof(ParticleSystem),
        typeof(GraphicRaycaster), typeof(Canvas), typeof(Button), typeof(AudioSource)
    };

    // The canvases' reference resolution: a panel this size covers the whole screen.
    public static readonly Vector2 CANVAS_SIZE = new Vector2(1080f, 1920f);

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static T Asset<T>(string path) where T : Object
    {
        T asset = Resources.Load<T>(path);
        // Every lookup goes through here, so a missing resource throws at once with its type and
        // path (e.g. "Missing asset Dialogue at Resources/Dialogues/COPPA") instead of leaving a
        // null field to fail later.
        if (asset == null)
            throw new InvalidOperationException("Missing asset " + typeof(T).Name + " at Resources/" + path);
        return asset;
    }

    // Fills the component's empty plain fields (Text, Image, GameObject, Animator, ...) with new children named after the field.
    public static T Fill<T>(T component) where T : Component
    {
        // Walks from the runtime type up to MonoBehaviour, which is not visited. DeclaredOnly
        // reads each field once, at the class that declares it, and this is how private serialized
        // fields of base classes are reached.
        for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField), true)) || Array.IndexOf(LEAF_TYPES, field.FieldType) < 0)
                    continue;
                // The cast lets Unity's Object equality decide, so a field that is already
                // assigned keeps its value and Fill can run after wiring by hand.
                if ((field.GetValue(component) as Object) != null)
                    continue;
                GameObject child = Obj(field.Name, component.transform);
                // GameObject fields get the child and Transform fields get its transform. Graphic
                // fields get an Image, and any other listed type gets a component of that exact
                // type. For example, a Text field lbName gets a child "lbName" with a Text.
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(component, child);
                else if (field.FieldType == typeof(Transform))
                    field.SetValue(component, child.transform);
                else
                    field.SetValue(component, child.AddComponent(field.FieldType == typeof(Graphic) ? typeof(Image) : field.FieldType));
            }
        }
        return component;
    }

    // A full-screen image that takes the pointer from what is drawn before it.
    public static GameObject Panel(string name, Transform parent, bool active = true)
    {
        GameObject panel = Obj(name, parent, active);
        panel.AddComponent<RectTransform>().sizeDelta = CANVAS_SIZE;
        panel.AddComponent<Image>();
        return panel;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Text LocalizedLabel(string name, Transform parent, string key)
    {
        Text label = Add<Text>(name, parent);
        LocalizedText localized = label.gameObject.AddComponent<LocalizedText>();
        localized.text = label;
        localized.key = key;
        return label;
    }

    // A Button calling ON_CLICK, with its caption "lb..." (a LocalizedText) when KEY is given.
    public static Button Button(string name, Transform parent, UnityAction onClick, string key = null)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        // The caption's name drops the first two characters of the button's name, so "btAccept"
        // gets "lbAccept". When a key is given, a name shorter than two characters throws.
        if (key != null)
            LocalizedLabel("lb" + name.Substring(2), button.transform, key);
        return button;
    }

    public static Animator Animator(GameObject target, AnimatorController table, bool unscaled = false)
    {
        Animator animator = target.AddComponent<Animator>();
        if (unscaled)
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.runtimeAnimatorController = table;
        return animator;
    }
}
