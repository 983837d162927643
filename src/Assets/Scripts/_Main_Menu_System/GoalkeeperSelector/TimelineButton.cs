/*
 * Launches its assigned gameplay timeline through SelectGoalkeeperScreen.GoToLevel when clicked,
 * and can set its own label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TimelineButton : MonoBehaviour, IPointerClickHandler
{
	public GameplayTimeline gameplayTimeline;
	public SelectGoalkeeperScreen selectGoalkeeperScreen;
    public Text buttonText;


	public void OnPointerClick (PointerEventData eventData)
	{
		selectGoalkeeperScreen.GoToLevel(gameplayTimeline);
	}

    public void SetupText(string name)
    {
        buttonText.text = name;
    }

    /// <summary>
    /// Editor context-menu helper that assigns the first Text found on this object or its children.
    /// </summary>
    [ContextMenu("Setup References")]
    public void SetupReferences()
    {
        buttonText = GetComponentInChildren<Text>();
    }
}
