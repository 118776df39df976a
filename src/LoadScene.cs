/*
 * Loads the scene named in LevelToLoad asynchronously and records progress in LoadProgress, while
 * OnGUI draws a full-screen BlackTexture whose alpha moves by FadeSpeed per second in
 * FadeDirection. The overlay starts opaque and fades out, again after each level load, and
 * StartFade fades in, waits, then starts loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    //similar to start
    void Awake() {
        // set the timeScale back to normal
        Time.timeScale = 1;
    }
    public string LevelToLoad;

    public int LoadProgress;
    public Texture2D BlackTexture;
    /// <summary>
    /// Alpha change per second, so a full fade from 1 to 0 takes 1 / 0.8 = 1.25 s.
    /// </summary>
    public float FadeSpeed = 0.8f;
    private int DrawDepth = -1000;
    private float blackvalue = 1f;
    private int FadeDirection = -1;
    public void StartLoading()
    {
        LoadProgress = 0;
        StartCoroutine(Progress());
    }

    public void StartLoadingRemote(string sceneName) {
        LoadProgress = 0;
        LevelToLoad = sceneName;
        StartCoroutine(Progress());
    }

    private IEnumerator Progress()
    {
        // make sure that the timeScale is back to normal
        Time.timeScale = 1;
        AsyncOperation async = SceneManager.LoadSceneAsync(LevelToLoad);
        
        while (!async.isDone)
        {
            // Truncates, so progress 0.456 gives 45; the value is not updated once isDone turns
            // true.
            LoadProgress = (int)(async.progress * 100);
            yield return null;
        }
    }

    void OnGUI()
    {
        // Only the increment depends on Repaint, so alpha advances once per frame rather than once
        // per GUI event, while the clamp and the draw run on every event.
        if (Event.current.type == EventType.Repaint)
            blackvalue += FadeDirection * FadeSpeed * Time.deltaTime;
        blackvalue = Mathf.Clamp01(blackvalue);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, blackvalue);
        GUI.depth = DrawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackTexture);
    }

    public float BeginFading(int direction)
    {
        FadeDirection = direction;
        return (FadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFading(-1);
    }

    IEnumerator StartFade()
    {
        // Waits FadeSpeed seconds (0.8), by which time alpha has risen by 0.8 × 0.8 = 0.64 from
        // where it stood, then starts loading.
        float FadeTime = BeginFading(1);
        yield return new WaitForSeconds(FadeTime);
        StartLoading();
    }


}
