/*
 * Common contract for frame-based sprite animations whose frames advance only when a caller passes
 * elapsed time to UpdateAnimation.
 */
using UnityEngine;

public abstract class AbstractSpriteAnimation : MonoBehaviour {

	public abstract void Restart();

	public abstract void Init();

	public abstract void UpdateAnimation(float deltaTime);

    public abstract void GoToFrame(int dstFrame);

}
