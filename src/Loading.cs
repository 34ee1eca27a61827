/*
 * Runs the start-up screen: Awake plays the logo movie and loads the saved player data. Update
 * then waits FaintTime seconds and, once LoadComplete is set, loads the Game scene asynchronously
 * while the Progress fill shows its progress.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;


public class Loading : MonoBehaviour
{

    public static bool LoadComplete = false;

    public UITexture Progress;

    public float FaintTime;

    private float time;

    void Awake()
    {
        Handheld.PlayFullScreenMovie("Hammer_LOGO.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);

        Player.Instance.SetPrefsPath();
        Player.Instance.LoadPrefsFile();
    }

    void Update()
    {
        if (time < FaintTime)
        {
            time += Time.deltaTime;

            if (time >= FaintTime && LoadComplete)
            {
                StartCoroutine(LoadLevel());
            }
        }
        else
        {
            // If LoadComplete arrives after the wait, the load starts here once; async being set
            // blocks a second start.
            if(async == null && LoadComplete)
                StartCoroutine(LoadLevel());

            if (async != null && !async.isDone)
            {
                Progress.fillAmount = async.progress;
            }
            else
            {
                Progress.fillAmount = 0;
            }
        }
    }

    private AsyncOperation async;

    IEnumerator LoadLevel()
    {
        async = SceneManager.LoadSceneAsync("Game");
        yield return async;
    }
}
