/*
 * Holds card prefabs, the parent to place them under, and private state for the current card and
 * photo-taking flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhotoCard : MonoBehaviour 
{
	public GameObject[] cardsPrefabs;

	public Transform cardParent;
	private int currentCardIndex;

	private GameObject lastCardInstantiated;

	private bool takingPhotos;
	private bool photosForGoogleDrive;
}
