/*
 * Pool of GameplayElement objects that links each pooled element to the player, the disable point
 * and this pool at startup. On each acquisition it resets, activates and starts the element;
 * subclasses add their own per-element setup and per-restart state.
 */
using UnityEngine;

public abstract class GameplayElementPool : ObjectPool 
{
    public Transform disablePoint;
    public SoccerPlayerController playerController;

    public override void Init()
    {
        base.Init();

        for (int i = 0; i < pooledObjects.Length; i++)
        {
            // Every pooled object must be a GameplayElement, or this cast throws.
            GameplayElement gameplayElement = (GameplayElement)pooledObjects[i];
            gameplayElement.SetValues(playerController, disablePoint, this);
            this.SetSpecificFields(gameplayElement);
        }

        ResetValues();
    }

    protected abstract void SetSpecificFields(GameplayElement gameplayElement);

    protected virtual void ResetValues()
    { }

    public override void RestartPool()
    {
        base.RestartPool();
        ResetValues();
    }

    public override void NextElement()
    {
        base.NextElement();
        GameplayElement gameplayElement = (GameplayElement)lastAcquiredObject;
        gameplayElement.ResetValues();
        gameplayElement.gameObject.SetActive(true);
        gameplayElement.StartObject();
    }
}
