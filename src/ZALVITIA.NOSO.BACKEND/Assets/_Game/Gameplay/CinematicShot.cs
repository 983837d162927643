using UnityEngine;

public class CinematicShot : MonoBehaviour
{
	public float duration;
}
