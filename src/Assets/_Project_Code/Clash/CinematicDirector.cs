/*
 * Plays cinematic sequences, each a list of shots shown one at a time. Every shot stays active
 * until its duration elapses, and then the next shot is activated. Several playbacks can run
 * together in a list that Update advances each frame. Starting a sequence removes any playback of
 * that same sequence, and any playback stuck on a shot with no duration. Optional callbacks run
 * partway through the last shot and after the sequence ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CinematicDirector : MonoBehaviour
{
	/// <summary>
	/// Holds the state of one running sequence. numShots can be lower than the sequence's shot
	/// count, which ends the playback early.
	/// </summary>
	private class SequencePlayback
	{
		public CinematicSequence sequence;
		public int numShots;
		public int shotIndex;
		public float timer;
		public float timeToAction;
		public Action actionOnLastShot;
		public Action actionAfterSequence;

		public CinematicShot CurrentShot()
		{
			return sequence.shots[shotIndex];
		}
	}

	public CinematicSequence[] sequences;

	public ClashController clashController;

	private List<SequencePlayback> playbacks = new List<SequencePlayback>();

	private void Start()
	{
		// All shots start hidden. The balls in every shot, including inactive children, are
		// initialized up front, and they get the ball clash config only when a clash is currently
		// running.
		for (int i = 0; i < sequences.Length; i++)
		{
			HideShots(sequences[i]);
			for (int j = 0; j < sequences[i].shots.Length; j++)
			{
				foreach (BallBehaviourInClash ball in sequences[i].shots[j].GetComponentsInChildren<BallBehaviourInClash>(true))
				{
					ball.Init(clashController, clashController.GetCurrentClash() != null ? clashController.GetBallClashConfig() : null);
				}
			}
		}
	}

	public void PlaySequence(string sequenceID, Action actionAfterSequence)
	{
		// The default overload passes no last-shot action, a timeToAction of 1 and playerIndex -1,
		// so the whole sequence plays.
		PlaySequence(sequenceID, null, 1f, -1, actionAfterSequence);
	}

	public void PlaySequence(string sequenceID, Action actionOnLastShot, float timeToAction, int playerIndex, Action actionAfterSequence)
	{
		CinematicSequence sequence = Array.Find(sequences, (CinematicSequence x) => x.sequenceID == sequenceID);
		for (int i = playbacks.Count - 1; i >= 0; i--)
		{
			// Besides earlier playbacks of this same sequence, any playback whose current shot has
			// a duration of 0 or less is also stopped. Such a shot never advances by itself, so a
			// new sequence is what ends it.
			if (playbacks[i].sequence == sequence || playbacks[i].CurrentShot().duration <= 0f)
			{
				HideShots(playbacks[i].sequence);
				playbacks.RemoveAt(i);
			}
		}

		SequencePlayback playback = new SequencePlayback();
		playback.sequence = sequence;
		playback.numShots = sequence.shots.Length;
		playback.timeToAction = timeToAction;
		playback.actionOnLastShot = actionOnLastShot;
		playback.actionAfterSequence = actionAfterSequence;
		// A valid playerIndex limits the playback to that many shots and drops the last-shot
		// action. For example, with 4 shots and playerIndex 2, only shots 0 and 1 play.
		if (playerIndex >= 0 && playerIndex < playback.numShots)
		{
			playback.numShots = playerIndex;
			playback.actionOnLastShot = null;
		}

		playbacks.Add(playback);
		playback.CurrentShot().gameObject.SetActive(true);
	}

	private void Update()
	{
		// The loop runs over a copy of the list, because callbacks run during an update may start
		// sequences that add to or remove from the list.
		SequencePlayback[] currentPlaybacks = playbacks.ToArray();
		for (int i = 0; i < currentPlaybacks.Length; i++)
		{
			UpdatePlayback(currentPlaybacks[i], Time.deltaTime);
		}
	}

	private void UpdatePlayback(SequencePlayback playback, float deltaTime)
	{
		CinematicShot shot = playback.CurrentShot();
		playback.timer += deltaTime;

		// The last-shot action fires once, when the timer passes that share of the shot's
		// duration. For example, with a duration of 2 and timeToAction 0.5, it fires at 1 second.
		// The action is cleared before it is invoked, so it cannot run twice.
		if (playback.shotIndex == playback.numShots - 1 && playback.actionOnLastShot != null && playback.timer >= shot.duration * playback.timeToAction)
		{
			Action actionOnLastShot = playback.actionOnLastShot;
			playback.actionOnLastShot = null;
			actionOnLastShot();
		}

		// The Contains check stops advancing a playback that the last-shot action just removed by
		// starting another sequence. A shot with a duration of 0 or less never advances.
		if (shot.duration > 0f && playback.timer >= shot.duration && playbacks.Contains(playback))
		{
			playback.timer = 0f;
			shot.gameObject.SetActive(false);
			playback.shotIndex++;
			if (playback.shotIndex < playback.numShots)
			{
				playback.CurrentShot().gameObject.SetActive(true);
			}
			else
			{
				// The playback is removed before actionAfterSequence runs, so that callback can
				// start the same sequence again without it being found in the list.
				playbacks.Remove(playback);
				if (playback.actionAfterSequence != null)
				{
					playback.actionAfterSequence();
				}
			}
		}
	}

	private void HideShots(CinematicSequence sequence)
	{
		for (int i = 0; i < sequence.shots.Length; i++)
		{
			sequence.shots[i].gameObject.SetActive(false);
		}
	}
}
