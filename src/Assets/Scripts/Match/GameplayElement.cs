/*
 * Base for match objects that a pool hands out: each frame it moves the object through its
 * MovableObject, advances an optional sprite animation with the gameplay delta time, and releases
 * itself to its pool once its local z reaches the disable point's z. The pool calls SetValues
 * first, then StartObject each time the element is activated.
 */
using UnityEngine;

public class GameplayElement : PooleableObject
{
    public MovableObject movableObject;
    public AbstractSpriteAnimation spriteAnimation;
    protected SoccerPlayerController playerController;
    protected Transform disablePoint;
    protected ObjectPool pool;

    protected Vector3 initialPosition;

    public void SetValues(SoccerPlayerController playerController, Transform disablePoint, ObjectPool pool)
    {
        // References and the spawn position are captured only on the first call; later calls just
        // put the object back at that position.
        if (!IsInitialized())
        {
            Init();
            this.disablePoint = disablePoint;
            this.pool = pool;
            initialPosition = transform.localPosition;
            this.playerController = playerController;
        }

        ResetValues();
    }

    public override void StartObject()
    {
        movableObject.Init();
        if (spriteAnimation != null)
        {
            spriteAnimation.Restart();
        }
    }

    public override void ResetValues()
    {
        transform.localPosition = initialPosition;
    }

    public virtual void UpdateAnimation()
    {
        if (spriteAnimation != null)
        {
            spriteAnimation.UpdateAnimation(Singleton<DeltaTimeController>.instance.gameplayDeltaTime);
        }
    }

    public virtual void UpdateMovableObject()
    {
        movableObject.Move(Singleton<DeltaTimeController>.instance.gameplayDeltaTime);
    }

    public virtual void Update()
    {
        if (transform.localPosition.z <= disablePoint.localPosition.z)
        {
            pool.ReleaseElement(this);
        }

        UpdateMovableObject();
        UpdateAnimation();
    }
}
