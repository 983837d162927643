/*
 * Singleton holding an availability flag and a cache expiration value, both hidden from the
 * Inspector. Its methods have empty bodies.
 */
using UnityEngine;

public class RemoteManager : Singleton<RemoteManager>
{

    const string TAG = "RemoteManager";

    [HideInInspector]
    public bool firebaseAvailable;

    [HideInInspector]
    public int cacheExpirationTime;

    void Start()
    {
    }

    public void Init()
    {
    }

    private void InitializeFirebase()
    {
    }

    private void SetDefaultValues()
    {
    }

    private void FetchValues()
    {
    }

}
