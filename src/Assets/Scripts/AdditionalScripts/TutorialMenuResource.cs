/*
 * Asset holding the menu tutorial prefab, which ResourceLoaded stores in the References
 * singleton's tutorialMenu field.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Tutorial/Tutorial Menu Resource")]
public class TutorialMenuResource : ScriptableObject, IAsyncResource
{
    public GameObject tutorialMenuPrefab;

    public void ResourceLoaded()
    {
        Singleton<References>.instance.tutorialMenu = tutorialMenuPrefab;
    }
}
