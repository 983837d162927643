using UnityEngine;

/// <summary>
/// Screen position that must be used to instantiate screens prefabs.
/// </summary>
public class ScreenPosition : MonoBehaviour {

    public ScreenData screenData;

    /// <summary>
    /// Abstract screen.
    /// </summary>
    public AbstractScreen abstractScreen {
        // Runtime only; Unity does not serialize properties, so this is empty until code assigns
        // it.
        get;
        set;
    }
}
