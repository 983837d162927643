/*
 * One coin of the reward burst, stepped by CoinsRewardAnimation through _Update. It slides and
 * turns from its start to a deploy point and reports that, then idles until StartMoving. It then
 * waits its stagger delay, flies and scales to the destination, and reports finishing, at which
 * point the owner calls Restart. GetTimeToFinishAnimation estimates the time left from the current
 * state.
 */
using UnityEngine;

public class SingleCoinReward : MonoBehaviour
{
    enum CoinRewardState
    {
        NONE,
        DEPLOYING,
        GROWING,
        DEPLOYED,
        WAITING_FOR_MOVING,
        MOVING,
    }

    Vector3 deployPosition;
    float waitTimeToMoving;
    float timeToReachDst;
    Vector3 srcScale;
    Vector3 dstScale;
    Vector3 dstPosition;
    float timeToDeploy;
    Vector3 initialPosition;
    float waitTime;
    float currentTimer;
    CoinRewardState coinState;
    Quaternion initialRotation;
    Quaternion dstRotation;
    public Animator coinAnimator;
    CoinsRewardAnimation coinsRewardAnimation;

    public void Init(Vector3 dst, float timeToReachDst, float timeToDeploy, Vector3 deployPosition, float deployFactor, Quaternion initialRotation, Quaternion dstRotation, int hashAnimation, 
        float dstScale, CoinsRewardAnimation coinsRewardAnimation, float waitTimeToMoving)
    {
        this.dstPosition = dst;
        this.timeToReachDst = timeToReachDst;
        this.deployPosition = deployPosition;
        this.initialPosition = transform.localPosition;
        // Each coin's deploy time is scaled by its own factor: 0.5 seconds times 1.2 gives 0.6.
        this.timeToDeploy = timeToDeploy * deployFactor;
        this.initialRotation = initialRotation;
        // The end rotation adds the random destination spin on top of the start rotation.
        this.dstRotation = initialRotation * dstRotation;
        this.coinsRewardAnimation = coinsRewardAnimation;
        this.srcScale = transform.localScale;
        this.dstScale = Vector3.one * dstScale;
        this.waitTimeToMoving = waitTimeToMoving;

        transform.localRotation = initialRotation;
        currentTimer = 0f;
        coinState = CoinRewardState.DEPLOYING;

        coinAnimator.SetFloat("SPEED", 2f);
        coinAnimator.Play("Coin_01", 0, Random.Range(0f, 1f));
    }

    public void StartMoving()
    {
        coinState = CoinRewardState.WAITING_FOR_MOVING;
    }

    public void _Update(float deltaTime)
    {
        if (coinState == CoinRewardState.DEPLOYING)
        {
            // t is taken before the timer advances, so the first frame sits at the start. Lerp
            // clamps t, so any overshoot just holds the end pose until t passes 1 and the coin
            // reports it is deployed.
            float t = currentTimer / timeToDeploy;
            currentTimer += deltaTime;

            Vector3 pointToReach = Vector3.Lerp(initialPosition, deployPosition, t);
            transform.localPosition = pointToReach;

            Quaternion rotationToLerp = Quaternion.Lerp(initialRotation, dstRotation, t);
            transform.localRotation = rotationToLerp;

            if (t > 1)
            {
                currentTimer = 0f;
                coinsRewardAnimation.CoinDeployed();
                coinState = CoinRewardState.DEPLOYED;
            }
        }

        // The checks run in order, so a coin whose wait is already over starts moving in the same
        // call; coin 0, with no wait, moves on the first call.
        if (coinState == CoinRewardState.WAITING_FOR_MOVING)
        {
            currentTimer += deltaTime;
            if (currentTimer >= waitTimeToMoving)
            {
                currentTimer = 0f;
                coinState = CoinRewardState.MOVING;
            }
        }

        if (coinState == CoinRewardState.MOVING)
        {
            float t = currentTimer / timeToReachDst;
            currentTimer += deltaTime;

            Vector3 pointToReach = Vector3.Lerp(deployPosition, dstPosition, t);
            transform.localPosition = pointToReach;

            Vector3 scaleToReach = Vector3.Lerp(srcScale, dstScale, t);
            transform.localScale = scaleToReach;

            // CoinFinished resets this coin to NONE, which stops further steps.
            if (t > 1)
            {
                coinsRewardAnimation.CoinFinished(this);
            }
        }
    }

    public void Restart()
    {
        currentTimer = 0f;
        coinState = CoinRewardState.NONE;

    }

    public float GetTimeToFinishAnimation()
    {
        float timeToFinishAnimation = 0f;

        // Remaining wait plus the full flight: wait 0.09, timer 0.03 and flight 0.8 give 0.86. In
        // any state before moving or after finishing, 0 is returned.
        if (coinState == CoinRewardState.WAITING_FOR_MOVING)
        {
            timeToFinishAnimation += waitTimeToMoving - currentTimer;
            timeToFinishAnimation += timeToReachDst;
        }
        else if (coinState == CoinRewardState.MOVING)
        {
            timeToFinishAnimation += timeToReachDst - currentTimer;
        }

        return timeToFinishAnimation;
    }
}
