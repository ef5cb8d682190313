/*
 * A debug panel that shows the running time each frame, writes the application paths into an input
 * field, and copies a list of streaming-asset files into the cache directory provided by
 * PromotSystem.PromotCache. Every message goes through AsppendInfo. It stamps the message with the
 * real time since startup, and it falls back to Debug.LogError when no input field is assigned.
 * TryToCacheItem starts the copy as a coroutine, which reads one file at a time and yields between
 * files.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogApplicationPath : MonoBehaviour
{
    public string timeFormat = "{0}";
    public Text timeText;
    public InputField infoText;
    public List<string> ItemPaths = new List<string>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // 0->time result
        if (timeText != null)
        {
            // timeFormat receives the seconds since startup as {0}, so the default prints the raw
            // float.
            timeText.text = string.Format(timeFormat, Time.realtimeSinceStartup);
        }
    }

    public void OpenCacheFolder()
    {
        Application.OpenURL(CachesDir);
    }

    public void TryToCacheItem()
    {
        StartCoroutine(WriteItemToCache(ItemPaths));
    }

    public IEnumerator WriteItemToCache(List<string> itemPaths)
    {
        AsppendInfo("Start ToCache Item Count:" + itemPaths.Count);
        for (int i = 0; i < itemPaths.Count; i++)
        {
            string fileName = itemPaths[i];
            AsppendInfo("WriteItemToCache:  " + fileName);

            string url = Application.streamingAssetsPath + "/" + fileName;
            if (Application.isEditor)
            {
                url = "file://" + url;
            }
            AsppendInfo("WriteItemToCache:  " + url);

            WWW www = new WWW(url);
            // Polls once per frame until the request finishes. Errors are checked only after that.
            while (!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            try
            {
                // For each file, an error is logged. If the cache directory lies inside the
                // streaming assets folder, the write is skipped, because the source and the target
                // would be the same place. Otherwise the bytes are saved. The try block keeps one
                // failing write from ending the loop over the remaining files.
                if (!string.IsNullOrEmpty(www.error))
                {
                    AsppendInfo("www.error:     " + www.error);
                }
                //数据来自streamingAssetsPath
                else if (CachesDir.Contains(Application.streamingAssetsPath))
                {
                    AsppendInfo("Ignore Same streamingAssetsPath:");
                }
                else
                {
                    string path = SaveFileToCachesDir(fileName, www.bytes);
                    AsppendInfo("Write ToCache File :" + path);
                }
            }
            catch (System.Exception e)
            {
                AsppendInfo("Write ToCache File Error:" + e.Message);
            }

            yield return new WaitForEndOfFrame();
        }
        AsppendInfo("End ToCache Item Count:" + itemPaths.Count);

        yield return new WaitForEndOfFrame();
    }

    public void LogApplicationPathInfo()
    {
        if(infoText){
            // Cleared first so that each call shows only the current path list.
            infoText.text = "";
        }
        AsppendInfo(" Caculate CachesDir:             " + CachesDir);
        AsppendInfo(" Application.dataPath:           " + Application.dataPath);
        AsppendInfo(" Application.temporaryCachePath: " + Application.temporaryCachePath);
        AsppendInfo(" Application.persistentDataPath: " + Application.persistentDataPath);
        AsppendInfo(" Application.streamingAssetsPath:" + Application.streamingAssetsPath);
    }

    public void Reload()
    {
        Application.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void Quit()
    {
        // Quit is skipped in the editor, where Application.Quit has no effect.
        if (!Application.isEditor)
        {
            Application.Quit();
        }
    }

    public void AsppendInfo(string info)
    {
        info += " ->Time  " + Time.realtimeSinceStartup;
        if (infoText != null)
        {
            infoText.text += "\n" + info;
        }
        else
        {
            Debug.LogError(info);
        }

    }

    public static string CachesDir
    {
        get
        {
            return PromotSystem.PromotCache.CachesDir;
        }
    }

    static string SaveFileToCachesDir(string fileName, byte[] data)
    {
        return PromotSystem.PromotCache.SaveFileToCachesDir(fileName, data, false);
    }
}
