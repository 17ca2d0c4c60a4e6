/*
 * Captures the screen to a PNG under the persistent data path, has the app's Android main activity
 * save it to the gallery, and asks the current activity to share it with Title. ScreenShotSare
 * starts the capture and a coroutine. The coroutine waits for the file, then calls ScreenShotSave,
 * which stores the path returned by Java in UrlPath, and then Share, which passes UrlPath on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System.IO;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour
{
    public static string ScreenshotName = "screenshot.png";
    public string screenShotPath;
    public string Title = "Could you help me find out the word? #wordcracker";
    private ScreenShot()
    {

    }
    void Awake()
    {
        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
    }
    private static ScreenShot _instance;
    public static ScreenShot Instance
    {
        get
        {
            // Made on first use on an object of its own, so that it can run coroutines.
            if (_instance == null)
            {
                _instance = new GameObject("ScreenShot").AddComponent<ScreenShot>();
            }
            return _instance;
        }
    }
    public static string UrlPath;
    public void ScreenShotSare()
    {
        string path = Application.persistentDataPath + "/" + ScreenshotName;
        // Deleting the old file first keeps the coroutine from seeing a previous capture and
        // sharing it before the new one is written.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Application.CaptureScreenshot(ScreenshotName);
        StartCoroutine(TestAndScreenShot());
    }
    IEnumerator TestAndScreenShot()
    {
        // The capture is written after this call returns, so the coroutine waits a frame and then
        // polls once per frame, with no time limit.
        yield return null;
        while (true)
        {
            if (File.Exists(screenShotPath))
            {
                break;
            }
            yield return null;
        }
        ScreenShotSave();
        Share();
    }
    void ScreenShotSave()
    {
        // Errors from the Java call are logged and not rethrown, so Share still runs with whatever
        // UrlPath holds.
        try
        {
            AndroidJavaClass activityClass = new AndroidJavaClass("com.dalnofen.words.connect.MainActivity");
            Debug.LogWarning("screenShot in android");
            if (null != activityClass)
            {
                Debug.LogWarning("testActivityClass note null");
				object[] parameters = new object[1] { Application.persistentDataPath + "/" + ScreenshotName };  
                UrlPath = activityClass.CallStatic<string>("SaveImageToGallery", parameters);
				Debug.Log(UrlPath+"000000");
            }
            Debug.Log("savefinish");
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    void Share()
    {
        Debug.Log("share");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("shareBySms", new object[] { UrlPath, Title});
        Debug.Log("sharefinish");
    }
}
