/*
 * Test helper that creates and initializes its own store at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestingPurchasesUI : MonoBehaviour {
    public IAPStore store;

    void Start() {
        store = new IAPStore();
        store.Init();
    }
}
