/*
 * Runs a list of `AsyncProcess` steps one after another, driven by an external `UpdateState` call
 * each frame. The required order is `InitValues`, then `AddAsyncProcess` for each step, then
 * `StartDirector`, then repeated `UpdateState` calls. A step flagged for external activation halts
 * the director until `Resume` runs it. After the last step finishes, the list is cleared and
 * `onFinished` is invoked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AsyncProccesesDirector
{
    private List<AsyncProcess> asyncProcesses;

    private int currentProcessIndex;
    private bool active;
    private System.Action onFinished;

    public AsyncProccesesDirector()
    {
        asyncProcesses = new List<AsyncProcess>();
    }

    public void InitValues(System.Action onFinished)
    {
        this.onFinished = onFinished;

        // Starts at -1 so that the first `NextProcess` lands on index 0.
        currentProcessIndex = -1;
    }

    public void AddAsyncProcess(AsyncProcess asyncProcess)
    {
        asyncProcesses.Add(asyncProcess);
    }

    public void Restart() {
        asyncProcesses.Clear();
        currentProcessIndex = -1;
    }

    public void UpdateState()
    {
        if (active)
        {
            asyncProcesses[currentProcessIndex].UpdateState();

            if (asyncProcesses[currentProcessIndex].IsFinished())
            {
                // With three steps, finishing the step at index 2 ends the sequence, while
                // finishing index 0 or 1 moves on to the next step.
                if (currentProcessIndex >= asyncProcesses.Count - 1)
                {
                    FinishSequence();
                }
                else
                {
                    NextProcess();
                }
            }
        }
    }

    public void StartDirector()
    {
        active = true;
        NextProcess();
    }

    private void NextProcess()
    {
        currentProcessIndex += 1;
        // An externally activated step is not run here. Clearing `active` stops `UpdateState`
        // until `Resume` runs the step and reactivates the director.
        if (asyncProcesses[currentProcessIndex].IsExternalActivation())
        {
            active = false;
        }
        else
        {
            asyncProcesses[currentProcessIndex].Run();
        }
            
    }

    public void Resume()
    {
        asyncProcesses[currentProcessIndex].Run();
        active = true;
    }

    private void FinishSequence()
    {
        active = false;

        asyncProcesses.Clear();

        if (onFinished != null)
            onFinished();
    }


    public float GetNormalizedProgress()
    {
        float progress = 0;

        // Returns the average of each step's 0–1 progress. For example, one finished step (1) plus
        // one at 0.5 gives 0.75.
        for (int i = 0; i < asyncProcesses.Count; i++)
        {
            progress += asyncProcesses[i].GetProgress();
        }

        progress = progress / asyncProcesses.Count;

        return progress;
    }

    public bool IsRunning()
    {
        return active;
    }

}
