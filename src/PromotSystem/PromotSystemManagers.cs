using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// One promoted game: its bundle and a resource file name per PromotResourceType (empty when it
    /// has none).
    /// </summary>
    [System.Serializable]
    public class PromotGameInfo
    {
        public string bundle;
        public string[] resources;
    }

    /// <summary>
    /// Loads the list of promoted games for the platform through WWW, leaves out this game's own
    /// bundle, then copies each game's resources into PromotCache. The promotion server is absent:
    /// the list URL points at a list file shipped in StreamingAssets, and resource files are named
    /// relative to the list's folder.
    /// </summary>
    public class PromotSystemManagers : MonoBehaviour
    {
        static PromotSystemManagers _instance;
        public PromotPlatformType platform = PromotPlatformType.Android;
        public string bundle = "com.example.cardriving";
        public bool cullInstalledGames;
        /// <summary>
        /// URL of the list, {0} being the platform. Empty means the file shipped in
        /// StreamingAssets.
        /// </summary>
        public string listUrl = "";
        public bool hasLoadPromotGameList;
        public List<PromotGameInfo> games = new List<PromotGameInfo>();

        public static PromotSystemManagers Instance()
        {
            if (_instance == null)
            {
                _instance = new GameObject(typeof(PromotSystemManagers).Name).AddComponent<PromotSystemManagers>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }

        public int promotGamesCount
        {
            get { return games.Count; }
        }

        public string ListUrl
        {
            get
            {
                string url = string.IsNullOrEmpty(listUrl) ? "file://" + Path.Combine(Application.streamingAssetsPath, "PromotGames_{0}.txt") : listUrl;
                return string.Format(url, platform);
            }
        }

        /// <summary>
        /// Installed apps cannot be queried here, so beyond this game's own bundle (always left
        /// out) no game is culled; the flag is kept for the settings screen.
        /// </summary>
        public void SetCullInstallFlag(bool flag)
        {
            cullInstalledGames = flag;
        }

        /// <summary>
        /// Starts loading the list unless it is loaded already and force is false.
        /// </summary>
        public void Init(bool force)
        {
            if (hasLoadPromotGameList && !force)
                return;
            StopAllCoroutines();
            hasLoadPromotGameList = false;
            games.Clear();
            StartCoroutine(LoadGameList(ListUrl));
        }

        IEnumerator LoadGameList(string url)
        {
            WWW www = new WWW(url);
            while (!www.isDone)
                yield return null;
            if (!string.IsNullOrEmpty(www.error))
            {
                PromotDebug.LogError("Load promot game list fail: " + url + " -> " + www.error);
                yield break;
            }
            // One game a line: bundle,title,icon,banner,video (the title is only for the reader).
            foreach (string line in www.text.Split('\n'))
            {
                string[] cells = line.Split(',');
                for (int i = 0; i < cells.Length; i++)
                    cells[i] = cells[i].Trim();
                if (cells.Length < 2 || cells[0] == bundle)
                    continue;
                PromotGameInfo info = new PromotGameInfo { bundle = cells[0] };
                info.resources = new string[System.Enum.GetNames(typeof(PromotResourceType)).Length];
                for (int i = 0; i < info.resources.Length; i++)
                    info.resources[i] = cells.Length > i + 2 ? cells[i + 2] : "";
                games.Add(info);
            }
            hasLoadPromotGameList = true;

            string folder = url.Substring(0, url.LastIndexOf('/') + 1);
            for (int index = 0; index < games.Count; index++)
            {
                foreach (string file in games[index].resources)
                {
                    if (string.IsNullOrEmpty(file) || File.Exists(PromotCache.GetCachePath(file)))
                        continue;
                    WWW resource = new WWW(folder + file);
                    while (!resource.isDone)
                        yield return null;
                    if (string.IsNullOrEmpty(resource.error))
                        PromotCache.SaveFileToCachesDir(file, resource.bytes, false);
                    else
                        PromotDebug.LogError("Load promot resource fail: " + file + " -> " + resource.error);
                }
            }
        }

        /// <summary>
        /// True when the first count games all have each of these resources in the cache.
        /// </summary>
        public bool IsPromotResourceReady(int count, PromotResourceType[] types)
        {
            if (count > games.Count)
                return false;
            for (int index = 0; index < count; index++)
            {
                foreach (PromotResourceType type in types)
                {
                    string file = games[index].resources[(int)type];
                    if (string.IsNullOrEmpty(file) || !File.Exists(PromotCache.GetCachePath(file)))
                        return false;
                }
            }
            return true;
        }
    }
}
