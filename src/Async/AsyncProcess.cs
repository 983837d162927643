/*
 * Base class for one step handled by the director. A subclass's `Run` starts a Unity
 * `AsyncOperation`, `UpdateState` polls `isDone` and calls `Finish`, which sets the finished flag
 * and invokes the finish callback. Progress reads 1 once finished, otherwise the operation's own
 * progress, or 0 before any operation exists.
 */
using UnityEngine;

public abstract class AsyncProcess {

    protected AsyncOperation asyncOperation;
    private bool externalActivation;
    protected bool finished;
    protected System.Action actionOnStart;
    protected System.Action actionOnFinished;

    public AsyncProcess(bool externalActivation, System.Action actionOnStart, System.Action actionOnFinished)
    {
        this.externalActivation = externalActivation;
        this.actionOnStart = actionOnStart;
        this.actionOnFinished = actionOnFinished;
    }

    /// <summary>
    /// Without an operation, a step never finishes by polling. It must call `Finish` itself.
    /// </summary>
    public virtual void UpdateState()
    {
        if (asyncOperation != null)
        {
            if (asyncOperation.isDone)
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// Subclass overrides call this first, so the start callback runs before their operation
    /// begins.
    /// </summary>
    public virtual void Run()
    {
        if (actionOnStart != null)
            actionOnStart();
    }

    public virtual void Finish()
    {
        finished = true;
        if (actionOnFinished != null)
            actionOnFinished();
    }

    public float GetProgress()
    {
        float progress = 0;
        if (finished)
        {
            progress = 1f;
        }else
        {
            if (asyncOperation != null)
            {
                // Unity reports scene-load progress up to 0.9 while activation is held back.
                progress = asyncOperation.progress;
            }
            else
            {
                progress = 0;
            }
        }

        return progress;
    }

    public virtual bool IsFinished()
    {
        return finished;
    }

    public bool IsExternalActivation()
    {
        return externalActivation;
    }
}
