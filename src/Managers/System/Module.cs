/*
 * Base asset for savable systems. `SetDefaultData` stores the shared `GameState`. `DataManager`
 * calls `OverwriteData` after state is applied and `UpdateSavedGame` before saving.
 */
using UnityEngine;

public abstract class Module : ScriptableObject
{
    protected GameState savedGame;

    public virtual void SetDefaultData(GameState savedGame)
    {
        this.savedGame = savedGame;
    }

    public abstract void Init();
    public abstract void OverwriteData();
    public abstract void UpdateSavedGame();
}
