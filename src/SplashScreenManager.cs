/*
 * Starts loading scene index 1 in the background with activation held back, shows the splash for
 * two seconds, instantiates a background prefab from Resources, waits two more seconds, and then
 * lets the loaded scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreenManager : MonoBehaviour
{
    AsyncOperation sceneLoadingOperation;
    float menuLoadTime;
    float dt;

    public Image splashImg;

	// Use this for initialization
	void Start () {
        sceneLoadingOperation = SceneManager.LoadSceneAsync(1);
        sceneLoadingOperation.allowSceneActivation = false;

        SceneManager.sceneLoaded += ActiveSceneLoadedLogic;
        StartCoroutine(ShowingLogo());
    }

    void ActiveSceneLoadedLogic(Scene scene, LoadSceneMode mode)
    {
        // Unsubscribes on the first scene load so the static event stops calling into this object.
        SceneManager.sceneLoaded -= ActiveSceneLoadedLogic;
    }

    IEnumerator ShowingLogo()
    {
        yield return new WaitForSeconds(2);

        Instantiate(Resources.Load<GameObject>("Perfabs/BackroundColorObject"));

        yield return new WaitForSeconds(2.0f);

        sceneLoadingOperation.allowSceneActivation = true;
    }
}
