/*
 * Component that only holds an AlbumEntryUI reference set in the inspector; it has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvailableCardEntryUI : MonoBehaviour
{
    private const string TAG = "AvailableCardEntryUI";

    public AlbumEntryUI albumEntryUI;

}
