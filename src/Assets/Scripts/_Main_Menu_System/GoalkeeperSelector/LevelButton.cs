/*
 * Receives pointer clicks through the EventSystem and keeps a reference to the goalkeeper
 * selection screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelButton : MonoBehaviour, IPointerClickHandler
{
	public SelectGoalkeeperScreen selectGoalkeeperScreen;
	public void OnPointerClick (PointerEventData eventData)
	{

	}
}
