/*
 * Asset pairing an animation ID string with a clash image sprite.
 */
using UnityEngine;

public class ClashResultImagesSO : ScriptableObject
{
  public string animationID;
  public Sprite spClashImage;
}
