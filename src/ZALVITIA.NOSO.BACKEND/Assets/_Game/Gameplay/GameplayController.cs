/*
 * Hides the gameplay camera while a clash runs and shows it again afterwards.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour
{
	public Camera cam;

	public void InitClash()
	{
		this.cam.gameObject.SetActive(false);
	}

	public void EndClash()
	{
		this.cam.gameObject.SetActive(true);
	}
}
