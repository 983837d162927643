/*
 * Asset that lists entries pairing a green or red ball state with a timer; entries are read by
 * their array index.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Clashes/Ball clash configuration")]
public class BallClashConfig : ScriptableObject
{
	public enum BallState
	{
		GREEN,
		RED
	}

	[Serializable]
	public struct BallClashConfigEntry
	{
		public BallClashConfig.BallState ballState;

		public float timer;
	}

	public BallClashConfig.BallClashConfigEntry[] ballConfigEntries;

	public BallClashConfig.BallClashConfigEntry GetEntryByIndex(int index)
	{
		return this.ballConfigEntries[index];
	}
}
