/*
 * Component that only carries a collapsed sprite assigned in the inspector.
 */
using UnityEngine;

public class EditorCardPrefab : MonoBehaviour
{
    public Sprite collapsedSprite;
    
}
