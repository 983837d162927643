using UnityEngine;

// Clase base para una acción que hay que ejecutar en un determinado momento del tutorial. 
// Acepta parámetros de tiempo de espera y de funciones de ejecución al principio y fin de la acción
public abstract class AnimatedAction
{
    /// <summary>
    /// The lifecycle is WAITING, then ANIMATING, then FINISHED. WAITING is the default value, so an
    /// action runs even without InitAction.
    /// </summary>
    protected enum State { WAITING, ANIMATING, FINISHED };

    public float waitTime;

    private float timer;

    // SFX
    private AudioFX.AudioFXType sfx;

    private float timeToPlaySFX;

    private bool sfxPlayed;

    protected State state;

    protected System.Action startAction;

    protected System.Action finishAction;

    protected abstract void _UpdateState(float deltaTime);

    public abstract void Skip();
    

    /// <summary>
    /// No sound plays: the timeToPlaySFX of -1 is never used because sfx is NONE.
    /// </summary>
    public AnimatedAction(float waitTime, System.Action startAction, System.Action finishAction)
    {
        this.waitTime = waitTime;
        this.startAction = startAction;
        this.finishAction = finishAction;


        sfx = AudioFX.AudioFXType.NONE;
        timeToPlaySFX = -1;
        sfxPlayed = false;
    }

    public AnimatedAction(float waitTime, AudioFX.AudioFXType sfx, float timeToPlaySFX, System.Action startAction, System.Action finishAction)
    {
        this.waitTime = waitTime;
        this.startAction = startAction;
        this.finishAction = finishAction;

        this.sfx = sfx;
        this.timeToPlaySFX = timeToPlaySFX;
    }

    public virtual void UpdateState(float deltaTime)
    {
        // WAITING WHILE FOR START
        if (state == State.WAITING)
        {
            timer += deltaTime;

            // With waitTime 0, the action starts on its first update. The timer resets so the SFX
            // time counts from the start of animating.
            if (timer >= waitTime)
            {
                timer = 0;
                StartAnimation();
            }
        }

        // ANIMATING THE ACTION
        if (state == State.ANIMATING)
        {
            // Reached in the same call that started the action, because this check is not an else.
            timer += deltaTime;
            
            // sfxPlayed is never cleared, so each instance plays its sound at most once.
            if(timer >= timeToPlaySFX && sfx != AudioFX.AudioFXType.NONE && !sfxPlayed)
            {
                Singleton<AudioController>.instance.PlayFX(sfx);
                sfxPlayed = true;
            }

            _UpdateState(deltaTime);
        }
    }


    // Metodo que prepara la accion pata que se ejecute.
    public virtual void InitAction()
    {
        state = State.WAITING;
    }

    public virtual void StartAnimation()
    {
        state = State.ANIMATING;

        if(startAction != null)
            startAction();
    }
        
    // Metodo que finaliza la acción. Sobreescribir si fuera necesario (se recomienda) antes de llamar a la base y poner la logica dentro del if
    public virtual void FinishAnimation()
    {
        // The state is set before finishAction runs, so IsFinished is already true inside the
        // callback.
        state = State.FINISHED;

        if (finishAction != null)
            finishAction();
    }

    public bool IsFinished()
    {
        return state == State.FINISHED;
    }
}
