/*
 * Plays a list of AnimatedAction steps one after another. Each UpdateState ticks only the current
 * step; once that step reports finished, the director moves to the next and calls its InitAction,
 * and after the last it calls actionOnFinish. The director stays FINISHED until Init is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatedActionDirector
{
    public enum State { RUNNING, FINISHED };

    List<AnimatedAction> actions;

    int currentActionIndex;

    State state;

    System.Action actionOnFinish;

    public AnimatedActionDirector(List<AnimatedAction> actions, System.Action actionOnFinish = null)
    {
        this.actions = actions;
        currentActionIndex = 0;
        state = State.FINISHED;

        this.actionOnFinish = actionOnFinish;
    }

    public AnimatedActionDirector(System.Action actionOnFinish)
    {
        actions = new List<AnimatedAction>();
        currentActionIndex = 0;
        state = State.FINISHED;

        this.actionOnFinish = actionOnFinish;
    }

    public AnimatedActionDirector()
    {
        actions = new List<AnimatedAction>();
        currentActionIndex = 0;
        state = State.FINISHED;

        actionOnFinish = null;
    }


    public void AddAction(AnimatedAction animatedAction)
    {
        actions.Add(animatedAction);
    }

    /// <summary>
    /// Inserts the step right after the current one, so it runs next. For example, with the current
    /// index at 2 it lands at index 3, and the later steps move up by one.
    /// </summary>
    public void InsertOnCurrentIndex(AnimatedAction animatedAction)
    {
        actions.Insert(currentActionIndex + 1, animatedAction);
    }

    public void SkipCurrentAction()
    {
        actions[currentActionIndex].Skip();
    }

    /// <summary>
    /// The first action gets no InitAction call. A new action's state already holds WAITING, the
    /// enum's default, so it still counts down its wait.
    /// </summary>
    public void Init()
    {
        state = State.RUNNING;
    }

    public void Finish()
    {
        state = State.FINISHED;

        if(actionOnFinish != null)
            actionOnFinish();
    }

    /// <summary>
    /// Skips every unfinished action, including ones never started, then calls Finish, so
    /// actionOnFinish runs even partway through the sequence.
    /// </summary>
    public void Skip()
    {
        for(int i = 0; i < actions.Count; ++i)
        {
            if (!actions[i].IsFinished())
                actions[i].Skip();
        }

        Finish();
    }

    public void UpdateState(float deltaTime)
    {
        if(state == State.RUNNING)
        {
            actions[currentActionIndex].UpdateState(deltaTime);

            if(actions[currentActionIndex].IsFinished())
            {
                NextAxtion();
            }
        }
    }

    /// <summary>
    /// Past the last index the director finishes. Otherwise the next action is set to WAITING, and
    /// its wait begins on the next UpdateState.
    /// </summary>
    private void NextAxtion()
    {
        currentActionIndex++;

        if (currentActionIndex >= actions.Count)
        {
            Finish();
        }
        else
        {
            actions[currentActionIndex].InitAction();
        }
    }

    public bool IsRunning()
    {
        return state == State.RUNNING;
    }
}
