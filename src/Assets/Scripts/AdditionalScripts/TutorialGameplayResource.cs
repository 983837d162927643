/*
 * Asset holding the gameplay tutorial prefab, which ResourceLoaded stores in the References
 * singleton's tutorialGameplay field.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Tutorial/Tutorial Gameplay Resource")]
public class TutorialGameplayResource : ScriptableObject, IAsyncResource
{
    public GameObject tutorialGameplayPrefab;

    public void ResourceLoaded()
    {
        Singleton<References>.instance.tutorialGameplay = tutorialGameplayPrefab;
    }
}
