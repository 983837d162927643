/*
 * Executes as an action by switching the given state animation to the state named in
 * animationStateID, starting at frame 0.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Actions/Go to animation state")]
public class Action_GoToAnimationState : CustomAction
{
	public string animationStateID;

	public override void ExecuteAction(StatesSpriteAnimation statesSpriteAnimation)
	{
		statesSpriteAnimation.GoToState(animationStateID);
	}
}
