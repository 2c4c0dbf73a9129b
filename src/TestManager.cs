/*
 * Requests the time-restricted item at start, and on Escape loads the scene whose build index is
 * in _sceneIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestManager : MonoBehaviour {

	public static int _sceneIndex = 0;

	private void Start () {

		ServerManager_Solravio.Instance.GetTimeRestrictedItem ();
	}

	private void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (_sceneIndex);
		}
	}
}
