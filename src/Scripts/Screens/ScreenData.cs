using System.IO;
using UnityEngine;

/// <summary>
/// Possible screens to open in game.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Screens/Screen Data")]
public class ScreenData : ScriptableObject {
    /// <summary>
    /// The PREFAB folder to use when loading screen resources.
    /// </summary>
    private const string PREFAB_FOLDER = "Screens/Prefabs";

    /// <summary>
    /// Screen types.
    /// </summary>
    public enum Screen {
        /// <summary>
        /// The main screen.
        /// </summary>
        MAIN_SCREEN = -1,
        /// <summary>
        /// The tournaments screen.
        /// </summary>
        TOURNAMENTS = 0,
        /// <summary>
        /// The store screen.
        /// </summary>
        STORE = 1,
        /// <summary>
        /// The open boosters screen.
        /// </summary>
        OPEN_BOOSTERS = 2,
        /// <summary>
        /// The album screen.
        /// </summary>
        ALBUM = 3,
        /// <summary>
        /// The settings screen.
        /// </summary>
        SETTINGS = 4,
        /// <summary>
        /// The DEBUG Screen
        /// </summary>
        DEBUG = 5
    }

    /// <summary>
    /// Screen selected.
    /// </summary>
    public Screen screen;

    /// <summary>
    /// Scene pointed by this.
    /// </summary>
    public int sceneIndex;

    /// <summary>
    /// Name of the screen prefab.
    /// </summary>
    [SerializeField]
    private string prefabName;

    /// <summary>
    /// Abstract screen.
    /// </summary>
    public AbstractScreen abstractScreen {
        // An auto property, which Unity does not serialize, so it holds only a runtime reference
        // and is not saved in the asset.
        get;
        set;
    }

    /// <summary>
    /// Gets the path of the screen prefab.
    /// </summary>
    /// <returns>The prefab path.</returns>
    public string GetPrefabPath() {
        // Path.Combine inserts the platform's directory separator. For example, a prefab named
        // Store gives Screens/Prefabs plus Store.
        return Path.Combine(PREFAB_FOLDER, prefabName);
    }
}
