using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScene : MonoBehaviour {
	public GameObject UNI_PROMPT;
    public List<GameObject> splashObjects;
    public float waitTimePerSplash;
    private bool loadStarted;
    /// <summary>
    /// The initializer scene loads only after the advertisement handler finishes init.
    /// </summary>
    public void Start() {
		AdvertisementHandler handler = AdvertisementHandler.Instance;
		handler.init (() => StartCoroutine (LoadInitializer ()));
    }

    IEnumerator LoadInitializer() {
        // Only one load runs: a second one held back from activation would stall every later load.
        if (loadStarted) yield break;
        loadStarted = true;
        // Activation waits for the splashes to finish, so the scene loads in the background while
        // they show.
        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("initializer");
        async.allowSceneActivation = false;
        for (int i = 0; i < splashObjects.Count; i ++){
            splashObjects[i].SetActive(true);
            // Uses real time so the wait is not affected by Time.timeScale.
            yield return new WaitForSecondsRealtime(waitTimePerSplash);
        }
        Singleton<AdvertisementManager>.Instance.PlayAd(AdId.splash);
        Resources.UnloadUnusedAssets();
        async.allowSceneActivation = true;
	}

	/// <summary>
	/// This starts the load of the initializer unless Start has already started it.
	/// </summary>
	public void OnGoClicked(){
		UNI_PROMPT.SetActive (false);
		StartCoroutine (LoadInitializer());
	}
}
