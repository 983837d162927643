/*
 * On its first frame, asks the assigned SceneLoader to load the loading scene.
 */
using UnityEngine;

public class PreStart : MonoBehaviour {

	public SceneLoader sceneLoader;

	void Start () {
		sceneLoader.LoadLoadingScene();
	}
}
