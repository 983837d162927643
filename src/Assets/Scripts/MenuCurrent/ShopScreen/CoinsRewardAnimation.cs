/*
 * Plays the shop's coin burst: RandomBurst spreads the coins out from the center, and once every
 * coin reports it is deployed they are all told to fly to the destination. The state runs NONE,
 * DEPLOYING, THROWING, WAITING_FOR_END, then back to NONE when every coin reports it has finished;
 * each coin is stepped from this Update. Meanwhile a timer fires the static purchase event and the
 * caller's callback, so a counter can run alongside the flight.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsRewardAnimation : MonoBehaviour
{
    public enum CoinsRewardAnimationState
    {
        NONE,
        DEPLOYING,
        THROWING,
        WAITING_FOR_END,
    }

    public delegate void OnPurchaseCoinsPackFinishedCallback(int previousHC, int currentHC, float counterAnimationTime, int visualUnits);
    /// <summary>
    /// Arguments are the before and after values, the time the last coin still needs, and how many
    /// coins were deployed when the timer fired.
    /// </summary>
    public static event OnPurchaseCoinsPackFinishedCallback OnPurchaseCoinsPackFinished;

    public Camera cam;

    public SingleCoinReward[] coins;

    public Transform center;
    public Transform dst;
    public float timeBetweenCoins;
    public float timeToReachDst;
    public Vector2 timeToReachDstRange;
    public float timeToDeploy;

    public RealTimeTimer timerToStartCounter;

    int beforeHC;
    int afterHC;
    System.Action onStartCounterAction;

    public Vector2 deployFactorLimits;
    public Vector2 initialRotationLimits;
    public Vector2 dstRotationLimits;
    public float dstScale;

    CoinsRewardAnimationState coinsAnimationState;
    int numCoinsDeployed;
    int numCoinsFinished;

    SingleCoinReward[] coinsEnabled;

    void Start()
    {
        coinsAnimationState = CoinsRewardAnimationState.NONE;
    }

    public void RandomBurst(CoinsRewardAnimationConfig config, int beforeHC, int afterHC, System.Action onStartCounterAction)
    {
        // Cancels a burst that is still running, so a new call always starts from NONE with zero
        // counts.
        DisableAllEnabledCoins();
        cam.gameObject.SetActive(true);
        this.beforeHC = beforeHC;
        this.afterHC = afterHC;
        this.onStartCounterAction = onStartCounterAction;
        timerToStartCounter.Init(StartAnimationCounter);

        // The coins array must hold at least config.numCoins entries.
        coinsEnabled = new SingleCoinReward[config.numCoins];
        int hashAnimation = Coin.stateHash = Animator.StringToHash("Coin_01");
        for (int i = 0; i < config.numCoins; i++)
        {
            Vector3 deployVec = center.localPosition + Random.insideUnitSphere * config.burstRadius;
            float deployFactor = Random.Range(deployFactorLimits.x, deployFactorLimits.y);

            Quaternion initialRotation = Quaternion.Euler(0f, 0f, Random.Range(initialRotationLimits.x, initialRotationLimits.y));
            Quaternion dstRotation = Quaternion.Euler(0f, 0f, Random.Range(dstRotationLimits.x, dstRotationLimits.y));

            coins[i].gameObject.SetActive(true);
            // Staggers the start of the flight: coin 0 leaves at once and coin 10 after 0.09
            // seconds, so the last coin lands last.
            float waitTimeToMoving = i * 0.009f;
            coins[i].Init(dst.localPosition, timeToReachDst, timeToDeploy, deployVec, deployFactor, initialRotation, dstRotation, hashAnimation, dstScale, this, waitTimeToMoving);

            coinsEnabled[i] = coins[i];
        }

        coinsAnimationState = CoinsRewardAnimationState.DEPLOYING;
    }

    public void CoinDeployed()
    {
        numCoinsDeployed++;
    }

    public void CoinFinished(SingleCoinReward coin)
    {
        numCoinsFinished++;
        coin.gameObject.SetActive(false);
        coin.transform.localScale = Vector3.one;
        coin.transform.localPosition = center.localPosition;
        coin.Restart();
        
        // The camera is hidden only after the last of the enabled coins finishes.
        if (numCoinsFinished >= coinsEnabled.Length)
        {
            RestartValues();
        }
    }

    void RestartValues()
    {
        cam.gameObject.SetActive(false);
        coinsAnimationState = CoinsRewardAnimationState.NONE;
        numCoinsDeployed = 0;
        numCoinsFinished = 0;
    }

    void Update()
    {
        if(coinsAnimationState != CoinsRewardAnimationState.NONE)
        {
            for (int i = 0; i < coinsEnabled.Length; i++)
            {
                // Uses Time.deltaTime rather than the gameplay delta time that match elements use.
                coinsEnabled[i]._Update(Time.deltaTime);
            }

            if (coinsAnimationState == CoinsRewardAnimationState.DEPLOYING && numCoinsDeployed >= coinsEnabled.Length)
            {
                coinsAnimationState = CoinsRewardAnimationState.THROWING;
            }
            // The timer only ticks while a burst is running.
            timerToStartCounter.Update(Time.deltaTime);
        }

        // Checked after the block above, so throwing starts in the same frame the last coin is
        // deployed.
        if (coinsAnimationState == CoinsRewardAnimationState.THROWING)
        {
            for (int i = 0; i < coinsEnabled.Length; i++)
            {
                coinsEnabled[i].StartMoving();
            }

            coinsAnimationState = CoinsRewardAnimationState.WAITING_FOR_END;
        }
    }

    void DisableAllEnabledCoins()
    {
        if (coinsEnabled != null)
        {
            for (int i = 0; i < coinsEnabled.Length; i++)
            {
                coinsEnabled[i].gameObject.SetActive(false);
                coinsEnabled[i].transform.localPosition = center.localPosition;
                coinsEnabled[i].Restart();
            }
        }

        RestartValues();
    }

    void StartAnimationCounter()
    {
        if (OnPurchaseCoinsPackFinished != null)
        {
            float timeToFinishAnimation = GetTimeToFinishAnimation();
            // numCoinsDeployed may be below the coin count if the timer fires before every coin
            // has deployed.
            OnPurchaseCoinsPackFinished(beforeHC, afterHC, timeToFinishAnimation, numCoinsDeployed);
        }

        if (onStartCounterAction != null)
        {
            onStartCounterAction();
        }
    }

    public CoinsRewardAnimationState GetCurrentState()
    {
        return coinsAnimationState;
    }

    float GetTimeToFinishAnimation()
    {
        // The last coin has the longest wait, so its remaining time bounds the whole flight.
        return coinsEnabled[coinsEnabled.Length - 1].GetTimeToFinishAnimation();
    }
}
