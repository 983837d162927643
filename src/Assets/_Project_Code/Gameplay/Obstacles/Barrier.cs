/*
 * An obstacle that tells the player controller whether the player touched its hit triggers or its
 * pass trigger. Child trigger components call Hit or PassedSuccessful on entry and ObstaclePassed
 * on exit. The hit and passed flags let only the first entry count until an exit clears them. Each
 * barrier gets its own stencil reference on its sprite and mask materials, and runs an optional
 * action once when it crosses a z threshold. SetupBarrier, run from the context menu, rebuilds the
 * box triggers from the sprite and mask sizes.
 */
using UnityEngine;

public class Barrier : GameplayElement
{
    public enum HolePosition
    {
        UP,
        DOWN,
        ACROSS
    }

    public enum BarrierType
    {
        DOWN_SMALL_LEFT,
        DOWN_SMALL_CENTER,
        DOWN_SMALL_RIGHT,
        DOWN_BIG_CENTER,
        UP_SMALL_LEFT,
        UP_SMALL_CENTER,
        UP_SMALL_RIGHT,
        UP_BIG_CENTER,
        ACROSS_SMALL_LEFT,
        ACROSS_SMALL_CENTER,
        ACROSS_SMALL_RIGHT,
        ACROSS_BIG_CENTER,
        ACROSS_DOUBLE_HOLE
    }

    public HolePosition holePosition;
    public BarrierType barrierType;
    public BarrierHit barrierHit;
    public BarrierPassed barrierPassed;
    public SimpleSpriteAnimation[] maskAnimations;

    [Header("Action")] 
    public float zThreasholdToAction;
    public CustomAction actionOnThresholdPassed;
    /// <summary>
    /// Makes actionOnThresholdPassed run only once per use; ResetValues clears it.
    /// </summary>
    bool actionExecuted;
    
    private StatesSpriteAnimation statesSpriteAnimation;
    private bool hit;
    private bool passed;
    private bool passing;

    [Header("Material References")] 
    public Renderer spRenderer;
    public Renderer[] masksRenderers;
    private int stencilRefPropertyID;

    [Header("References to setup")] 
    public GameObject goHitColliders;
    public GameObject goPassCollider;
    public SpriteRenderer spMask;
    public SpriteRenderer spBarrier;

    public void Hit()
    {
        // The first trigger entered wins. Once hit or passed is set, further entries are ignored
        // until ObstaclePassed clears both on exit.
        if(hit || passed) return;
        
        // false reports a hit, while PassedSuccessful sends true for a pass.
        playerController.BarrierCollision(holePosition, false);
        hit = true;
    }

    public void PassedSuccessful()
    {
        if(hit || passed) return;
        
        playerController.BarrierCollision(holePosition, true);
        passed = true;
    }

    /// <summary>
    /// Called when anything leaves either trigger, which re-arms the barrier for another hit or
    /// pass.
    /// </summary>
    public void ObstaclePassed()
    {
        passed = false;
        hit = false;
    }

    public void SetMaterialValues(int stencilRef)
    {
        // Renderer.material gives each renderer its own material instance, so each barrier can
        // hold a different stencil value.
        spRenderer.material.SetInt(stencilRefPropertyID, stencilRef);
        
        for (int i = 0; i < masksRenderers.Length; i++)
        {
            masksRenderers[i].material.SetInt(stencilRefPropertyID, stencilRef);
        }
    }

    public void SetBarrierValues(float speed)
    {
        movableObject.speed = speed;
    }

    public override void ResetValues()
    {
        base.ResetValues();
        actionExecuted = false;
    }

    public override void Init()
    {
        base.Init();
        barrierHit.Init(this);
        barrierPassed.Init(this);
        // SetMaterialValues uses this cached ID, so Init must run before it.
        stencilRefPropertyID = Shader.PropertyToID("_StencilRef");
        // spriteAnimation from the base class has to be a StatesSpriteAnimation, or this cast
        // throws.
        statesSpriteAnimation = (StatesSpriteAnimation)spriteAnimation;
    }

    public override void Update()
    {
        base.Update();
        // The mask animations run on the gameplay delta time from DeltaTimeController, not on
        // Time.deltaTime.
        var deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;
        for (int i = 0; i < maskAnimations.Length; i++)
        {
            maskAnimations[i].UpdateAnimation(deltaTime);   
        }

        // Fires on the first frame the local z drops below zThreasholdToAction, passing the
        // sprite's state animation to the action.
        if (transform.localPosition.z < zThreasholdToAction &&  actionOnThresholdPassed != null && !actionExecuted)
        {
            actionOnThresholdPassed.ExecuteAction(statesSpriteAnimation);
            actionExecuted = true;
        }
    }

    [ContextMenu("Setup barrier")]
    void SetupBarrier()
    {
        // Clearing the old colliders first lets the setup be rerun without stacking duplicate
        // colliders.
        DeletePreviousColliders();
        SetupLeftHitCollider();
        SetupRightHitCollider();
        
        // The four named across types get only hit colliders. Every other type, including
        // ACROSS_DOUBLE_HOLE, also gets a pass trigger 2 units deep.
        if (barrierType != BarrierType.ACROSS_BIG_CENTER && barrierType != BarrierType.ACROSS_SMALL_CENTER && barrierType != BarrierType.ACROSS_SMALL_LEFT && barrierType != BarrierType.ACROSS_SMALL_RIGHT)
        {
            SetupPassCollider(2);
        }
    }

    void SetupLeftHitCollider()
    {
        BoxCollider collider = goHitColliders.AddComponent<BoxCollider>();
        var barrierLeftPosition = spBarrier.transform.localPosition;
        // The collider spans from the barrier sprite's left edge to the mask's left edge. Example:
        // a barrier 4 wide and a mask 2 wide, both at x=0, give edges at -2 and -1, so the centre
        // is -1.5 and the width is 1.
        barrierLeftPosition.x -= spBarrier.size.x * 0.5f;
        
        // The mask size is its sprite bounds scaled by its transform, while the barrier's size
        // comes from SpriteRenderer.size.
        var maskSize = Vector3.Scale(spMask.sprite.bounds.size, spMask.transform.localScale);
        var maskLeftPosition = spMask.transform.localPosition;
        maskLeftPosition.x -= maskSize.x * 0.5f;
        
        var colliderCenter = (barrierLeftPosition + maskLeftPosition) * 0.5f;
        // The box is 0.25 deep and its centre is pulled back by half that, so the box ends at the
        // sprites' average z.
        colliderCenter.z -= 0.125f;

        Vector3 colliderSize = spBarrier.size;
        colliderSize.x = maskLeftPosition.x - barrierLeftPosition.x;
        colliderSize.z = 0.25f;
        
        collider.center = colliderCenter;
        collider.size = colliderSize;
        collider.isTrigger = true;

    }

    void SetupRightHitCollider()
    {
        BoxCollider collider = goHitColliders.AddComponent<BoxCollider>();
        var barrierRightPosition = spBarrier.transform.localPosition;
        barrierRightPosition.x += spBarrier.size.x * 0.5f;
        
        var maskSize = Vector3.Scale(spMask.sprite.bounds.size, spMask.transform.localScale);
        var maskRightPosition = spMask.transform.localPosition;
        maskRightPosition.x += maskSize.x * 0.5f;
        
        var colliderCenter = (barrierRightPosition + maskRightPosition) * 0.5f;
        colliderCenter.z -= 0.125f;

        Vector3 colliderSize = spBarrier.size;
        // This mirrors the left side. Example: a barrier 4 wide and a mask 2 wide, both at x=0,
        // give edges at 2 and 1, so the centre is 1.5 and the width is 1.
        colliderSize.x = barrierRightPosition.x - maskRightPosition.x;
        colliderSize.z = 0.25f;
        
        collider.center = colliderCenter;
        collider.size = colliderSize;
        collider.isTrigger = true;
    }

    void SetupPassCollider(float colliderSize)
    {
        BoxCollider collider = goPassCollider.AddComponent<BoxCollider>();
        var maskSize = Vector3.Scale(spMask.sprite.bounds.size, spMask.transform.localScale);

        var maskLeftPosition = spMask.transform.localPosition;
        maskLeftPosition.x -= maskSize.x * 0.5f;
        var maskRightPosition = spMask.transform.localPosition;
        maskRightPosition.x += maskSize.x * 0.5f;

        var colliderCenter = (maskLeftPosition + maskRightPosition) * 0.5f;
        // The pass box ends at the barrier's z and extends colliderSize toward lower z. Example: a
        // size of 2 at z=0 spans -2 to 0.
        colliderCenter.z = spBarrier.transform.localPosition.z;
        colliderCenter.z -= colliderSize * 0.5f;
        // Height is taken from the barrier sprite, not from the mask.
        colliderCenter.y = spBarrier.transform.localPosition.y;

        Vector3 spriteSize = spBarrier.size;
        spriteSize.x = maskSize.x;
        spriteSize.z = colliderSize;

        collider.center = colliderCenter;
        collider.size = spriteSize;
        collider.isTrigger = true;
    }

    void DeletePreviousColliders()
    {
        var colliders = goHitColliders.GetComponents<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            // DestroyImmediate removes the component at once, which code running in edit mode
            // needs.
            DestroyImmediate(colliders[i]);
        }
        colliders = goPassCollider.GetComponents<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            DestroyImmediate(colliders[i]);
        }
    }
}
