/*
 * Base asset type for actions run against a StatesSpriteAnimation; the default ExecuteAction does
 * nothing.
 */
using UnityEngine;

public abstract class CustomAction : ScriptableObject {

	protected Transform target;

	public virtual void ExecuteAction(StatesSpriteAnimation statesSpriteAnimation){

	}

}
