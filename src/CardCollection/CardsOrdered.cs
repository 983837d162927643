/*
 * Component holding inspector-filled lists of card prefabs and collapsed card sprites, with no
 * logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardsOrdered : MonoBehaviour
{
    public List<GameObject> cardsPrefabs;
    public List<Sprite> collapedCardsSprites;
}
