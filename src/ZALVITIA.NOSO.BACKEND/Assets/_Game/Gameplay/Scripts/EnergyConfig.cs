/*
 * Asset holding energy rates and amounts set in the Unity editor.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Match/Energy Config")]
public class EnergyConfig : ScriptableObject
{
	public float chargingSpeed;

	public float dischargingSpeed;

	public float regularDecreaseVelocity;

	public float failedClickAmount;

	public float hitEnergyAmount;
}
