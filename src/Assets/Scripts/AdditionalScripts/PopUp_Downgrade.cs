/*
 * Low-graphics prompt: ReduceResolution selects low graphics and reapplies quality, and both it
 * and Close restore time scale and hide the popup.
 */
using UnityEngine;

public class PopUp_Downgrade : MonoBehaviour
{
	public PlayerConfigModule playerConfig;

	public void ReduceResolution()
	{
		playerConfig.lowGraphicsSelected = true;
		playerConfig.CheckQualityConfig();
		Close();
	}

	public void Close()
	{
		Time.timeScale = 1f;
		gameObject.SetActive(false);
	}
}
