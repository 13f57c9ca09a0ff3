/*
 * Loads a scene asynchronously by build index while a loading screen's slider shows progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public Slider slider;
    public GameObject loadingScreen;
    
    public void LoadLevel(int SceneIndex)
    {
        StartCoroutine(LoadAsynchronously(SceneIndex));
    }

    IEnumerator LoadAsynchronously(int SceneIndex)
    {
        AsyncOperation Operation = SceneManager.LoadSceneAsync(SceneIndex);
        loadingScreen.SetActive(true);
        while (!Operation.isDone)
        {
            // Async progress stalls at 0.9 until activation, so dividing maps it to 0–1, for
            // example 0.45 becomes 0.5.
            float progress = Mathf.Clamp01(Operation.progress / .9f);
            slider.value = progress;
            yield return null;
        }
    }
}
