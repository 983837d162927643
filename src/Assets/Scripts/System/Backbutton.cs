/*
 * A stack of back actions. Screens push callbacks, and Escape (the Android back key) pops and runs
 * the most recent one unless the button has been disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Backbutton : Singleton<Backbutton>{

    public Stack<System.Action> actions;
    bool backButtonEnabled;

    void Start()
    {
        actions = new Stack<System.Action>();
        backButtonEnabled = true;
    }

    public void Enable() {
        backButtonEnabled = true;
    }

    public void Disable() {
        backButtonEnabled = false;
    }

    public void AddAction(System.Action action) {
        actions.Push(action);
    }

    public void Clear() {
        actions.Clear();
    }

    public void ExecuteBackButton() {
        // While the button is disabled, the top action stays on the stack and is not lost.
        if (actions.Count > 0 && backButtonEnabled ) {
            System.Action action = actions.Pop();
            if (action != null)
                action();
        }
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
            ExecuteBackButton();
	}

    /// <summary>
    /// Pops the top action without running it, and throws InvalidOperationException on an empty
    /// stack.
    /// </summary>
    public void RemoveTopAction()
    {
        actions.Pop();
    }
}
