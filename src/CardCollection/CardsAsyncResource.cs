/*
 * Asset loaded as an async resource; once loading completes, it pushes the sprite atlas into the
 * card database so numbered cards get their collapsed sprites.
 */
using UnityEngine;
using UnityEngine.U2D;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Cards Resources")]
public class CardsAsyncResource : ScriptableObject, IAsyncResource
{
    public CardsDatabase cardsDatabase;
    public SpriteAtlas atlasCards;

    public void ResourceLoaded()
    {
        this.cardsDatabase.UpdateCardsSprites(atlasCards);
    }
}
