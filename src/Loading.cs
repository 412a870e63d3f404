/*
 * A scene singleton that shows the hidden loading splash and loads the mainmenu scene on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : SceneSingletonRequireExisting<Loading> {
	public GameObject splash;

	public void ShowSplash() {
		splash.SetActive(true);
	}

	public void LoadMainmenuAtStart() {
		SceneManager.LoadScene("mainmenu");
	}
}
