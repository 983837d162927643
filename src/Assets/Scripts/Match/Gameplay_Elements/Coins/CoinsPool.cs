/*
 * Pool of coin groups: a timeline event stores the next group type and offsets, GetFreeObject
 * picks an inactive group of that type, and NextElement places it offset from its initial
 * position.
 */
using UnityEngine;

public class CoinsPool : GameplayElementPool 
{
    CoinsGroup.CoinsGroupType nextCoinsGroupType;
    float rightDisplacement;
    float forwardDisplacement;

    public MatchController matchController;

    public override void Init()
    {
        base.Init();
        // Coins play their animation by this hash, so it is set here once the groups are built.
        Coin.stateHash = Animator.StringToHash("Coin_01");
    }

    public void SetNextCoinsGroupValues(CoinsGroup.CoinsGroupType nextCoinsGroupType, float rightDisplacement, float forwardDisplacement)
    {
        this.nextCoinsGroupType = nextCoinsGroupType;
        this.rightDisplacement = rightDisplacement;
        this.forwardDisplacement = forwardDisplacement;
    }

    public override void NextElement()
    {
        base.NextElement();
        CoinsGroup coinsGroup = (CoinsGroup)lastAcquiredObject;
        coinsGroup.ResetValues();
        // Resetting first makes the offset start from the stored initial position, so a reused
        // group doesn't drift. The offsets run along the group's own right and forward axes:
        // rightDisplacement 2 moves it two units along transform.right.
        Vector3 localPosition = coinsGroup.transform.localPosition;
        localPosition += coinsGroup.transform.right * rightDisplacement;
        localPosition += coinsGroup.transform.forward * forwardDisplacement;

        coinsGroup.transform.localPosition = localPosition;
    }

    protected override PooleableObject GetFreeObject()
    {
        PooleableObject freeObject = null;

        for (int i = 0; i < pooledObjects.Length; i++)
        {
            CoinsGroup coinsGroup = (CoinsGroup)pooledObjects[i];
            if (coinsGroup.coinsGroupType == nextCoinsGroupType && coinsGroup.gameObject.activeSelf == false)
            {
                // First match wins; if every group of that type is active, null is returned.
                freeObject = coinsGroup;
                break;
            }
        }
        
        return freeObject;
    }

    protected override void SetSpecificFields(GameplayElement gameplayElement)
    {
        CoinsGroup coinsGroup = (CoinsGroup)gameplayElement;
        coinsGroup.SetSpecificFields(matchController);
    }
}
