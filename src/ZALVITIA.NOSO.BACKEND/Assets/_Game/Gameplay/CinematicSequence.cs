using UnityEngine;

public class CinematicSequence : MonoBehaviour
{
	public string sequenceID;

	public CinematicShot[] shots;
}
