using System.IO;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// Folder where promotion resources are kept between runs.
    /// </summary>
    public static class PromotCache
    {
        /// <summary>
        /// temporaryCachePath/PromotCaches, created on first use.
        /// </summary>
        public static string CachesDir
        {
            get
            {
                string dir = Path.Combine(Application.temporaryCachePath, "PromotCaches");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string GetCachePath(string fileName)
        {
            return Path.Combine(CachesDir, fileName);
        }

        /// <summary>
        /// Writes data as fileName in CachesDir and returns the file's path. With skipWhenExists an
        /// existing file is left as it is.
        /// </summary>
        public static string SaveFileToCachesDir(string fileName, byte[] data, bool skipWhenExists)
        {
            string path = GetCachePath(fileName);
            if (!skipWhenExists || !File.Exists(path))
                File.WriteAllBytes(path, data);
            return path;
        }
    }

    public static class PromotCanvasOrientation
    {
        /// <summary>
        /// Landscape while the screen is at least as wide as it is tall, else Portrait.
        /// </summary>
        public static ScreenOrientation screenOrientation
        {
            get { return Screen.width >= Screen.height ? ScreenOrientation.Landscape : ScreenOrientation.Portrait; }
        }
    }

    public static class PromotDebug
    {
        public static void LogError(string message, Object context = null)
        {
            Debug.LogError("[Promot] " + message, context);
        }
    }

    public static class PromotDetailFillItem
    {
        /// <summary>
        /// Null-safe; SetActive runs only on a change.
        /// </summary>
        public static void SetActive(GameObject target, bool active)
        {
            UnlockTypePanel.ToggleOjectActive(target, active);
        }
    }
}
