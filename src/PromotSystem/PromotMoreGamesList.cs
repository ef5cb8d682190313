/*
 * Runs one panel that lists other games and is created on demand and kept across scenes. It
 * decides whether to show the panel once the promotion list has loaded and any required resources
 * are ready, or to give up when a timeout ends. InitWithCheckTimeout starts a timed wait and hides
 * the panel. ShowAndCheck stores a success and a fail callback and allows Update to act. Update
 * then polls readiness until the list is ready or the deadline passes, and then displays or closes
 * the panel. CloseGameList fires one of the stored callbacks, chosen by readyToShow, then
 * unfreezes time and hides or destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace PromotSystem
{
    public class PromotMoreGamesList : MonoBehaviour
    {
        /// <summary>
        /// One readiness rule: the first gameCount games, capped at the number of loaded games,
        /// must have every listed resource type ready. Entries with gameCount &lt;= 0 or an empty
        /// type array are skipped.
        /// </summary>
        [Serializable]
        public  class ResourceReadyConfig
        {
            public int gameCount;
            public PromotResourceType[] resourceTypes;
        }

	    /// <summary>
	    /// Cached instance. After Destroy, Unity's overloaded == makes it compare equal to null, so
	    /// Instance() builds a fresh copy.
	    /// </summary>
	    static PromotMoreGamesList _instance = null;
        public TimeFreezer timeFreezer;
        public GameObject rootItem;
        public List<Text> gameTitles = new List<Text>();
        /// <summary>
        /// Destroy only happens when the list was actually shown (readyToShow). A failed close just
        /// deactivates the object.
        /// </summary>
        public bool destroyToClose = true;
        /// <summary>
        /// Seconds to wait before hiding after a successful show. HideItems sets it to 0, so later
        /// successful closes hide at once.
        /// </summary>
        public float hideItemDelay = 0.5f;

        /// <summary>
        /// While true, Update never displays or closes the panel. ShowAndCheck clears it;
        /// InitWithCheckTimeout and CloseGameList set it again.
        /// </summary>
        public bool waitForOtherAction = true;
        public float defaultMaxTimeout = 10.0f;
        /// <summary>
        /// True while still inside the timed wait. Its default of true, with a zero timeout, makes
        /// the first Update end the wait at once.
        /// </summary>
        public bool inCheckShowTimeoutCondition = true;

        public bool readyToShow = false;
        public Action _showSuccessCallback = null;
        public Action _showFailCallback = null;

        /// <summary>
        /// Timeout bookkeeping, in seconds of realtimeSinceStartup.
        /// </summary>
        public float currentMaxTimeout = 0;
        public float startCheckTime = 0;
        public float currentCheckTime = 0;

        public List<ResourceReadyConfig> landscapeResourceReadyConfig = new List<ResourceReadyConfig>();
        public List<ResourceReadyConfig> portraitResourceReadyConfig = new List<ResourceReadyConfig>();
        public bool requireResourceReady = false;

	    /// <summary>
	    /// Loads a prefab from Resources named after this type, instantiates it, keeps it across
	    /// scene loads and renames it, dropping the "(Clone)" suffix Unity adds.
	    /// </summary>
	    public static PromotMoreGamesList Instance()
	    {
            if (_instance==null)
            {
                _instance = GameObject.Instantiate(Resources.Load(GetTargetName()) as GameObject).GetComponent<PromotMoreGamesList>();
                GameObject.DontDestroyOnLoad (_instance.gameObject);
                RenameInstance();
            }
            return _instance;
	    }

	    static void RenameInstance()
        {
            if (_instance!=null)
            {
                _instance.gameObject.name = GetTargetName ();
            }
	    }
	    static string GetTargetName()
        {
            return typeof(PromotMoreGamesList).Name;
        }

        /// <summary>
        /// Real time ignores Time.timeScale, so the timeout keeps counting even while the game is
        /// frozen.
        /// </summary>
        public float TimeValue
        {
            get
            {
                return Time.realtimeSinceStartup;
            }
        }

        public bool InShowingPromotMoregameList
	    {
            get{ return gameObject.activeSelf && rootItem.activeSelf; }
	    }
	    void Start()
	    {
            for(int index = 0; index < gameTitles.Count; index++)
            {
                if (gameTitles[index] != null)
                {
                    gameTitles[index].text = Application.productName;
                }
            }
	    }

        /// <summary>
        /// Example: InitWithCheckTimeout(10) at t=100 while not ready, then ShowAndCheck(ok, fail,
        /// false). If the list becomes ready at t=103, the wait ends and DisplayGameList runs. The
        /// rootItem check stops it from running again every frame. If the list is still not ready
        /// after t=110, CloseGameList fires the fail callback.
        /// </summary>
        void Update()
        {
            // Readiness is sticky: once true it is never checked again.
            if (!readyToShow)
            {
                readyToShow = CheckGameListReadyToShow();
            }
            if (inCheckShowTimeoutCondition)
            {
                currentCheckTime = TimeValue;
                if (readyToShow || (startCheckTime + currentMaxTimeout) < currentCheckTime)
                {
                    inCheckShowTimeoutCondition = false;
                }
            }
            if (!inCheckShowTimeoutCondition && !waitForOtherAction)
            {
                if (readyToShow)
                {
                    if (!rootItem.activeSelf)
                    {
                        DisplayGameList();
                    }
                }
                else
                {
                    CloseGameList();
                }
            }
        }

        public bool CheckGameListReadyToShow()
        {
            return PromotSystemManagers.Instance().hasLoadPromotGameList && CheckGameResouceReadyCondition();
        }
        /// <summary>
        /// Picks the landscape or portrait rule list from the current canvas orientation. The first
        /// failing rule returns false; an empty list counts as ready.
        /// </summary>
        public bool CheckGameResouceReadyCondition()
        {
            if (!requireResourceReady)
                return true;

            int gameCount = PromotSystemManagers.Instance().promotGamesCount;

            var readyConfigs = (PromotCanvasOrientation.screenOrientation == ScreenOrientation.Landscape) ? landscapeResourceReadyConfig : portraitResourceReadyConfig;
            for (int index = 0; index < readyConfigs.Count; index++)
            {
                if (readyConfigs[index].gameCount > 0 && readyConfigs[index].resourceTypes.Length > 0)
                {
                    // Example: the rule asks for 6 games but only 4 are loaded, so resources are
                    // checked for 4.
                    var count = (readyConfigs[index].gameCount > 0) ? Mathf.Min(readyConfigs[index].gameCount, gameCount) : gameCount;
                    if (!PromotSystemManagers.Instance().IsPromotResourceReady(count, readyConfigs[index].resourceTypes))
                        return false;
                }
            }

            return true;
        }
        public void InitWithCheckTimeout()
        {
            InitWithCheckTimeout(defaultMaxTimeout);
        }
        /// <summary>
        /// A duration &lt;= 0 means no wait, and the panel object stays inactive.
        /// waitForOtherAction is set so nothing happens until ShowAndCheck is called.
        /// </summary>
        public void InitWithCheckTimeout(float maxTimeoutDuratio)
        {
            inCheckShowTimeoutCondition = maxTimeoutDuratio > 0;
            currentMaxTimeout = maxTimeoutDuratio;
            startCheckTime = Time.realtimeSinceStartup;

            readyToShow = CheckGameListReadyToShow();

            waitForOtherAction = true;
            PromotDetailFillItem.SetActive(rootItem, false);
            PromotDetailFillItem.SetActive(gameObject, inCheckShowTimeoutCondition);
        }
        public void ShowAndCheckAfterTimeout(Action showSuccessCallback, Action showFailCallback)
        {
            ShowAndCheck(showSuccessCallback, showFailCallback, false);
        }
        public void ShowAndCheckRightNow(Action showSuccessCallback, Action showFailCallback)
        {
            ShowAndCheck(showSuccessCallback, showFailCallback, true);
        }

        /// <summary>
        /// forceTimeOut, or being ready already, ends the wait at once. If not ready and no longer
        /// waiting, the panel closes immediately and the fail callback fires.
        /// </summary>
        public void ShowAndCheck(Action showSuccessCallback, Action showFailCallback, bool forceTimeOut)
        {
            _showSuccessCallback = showSuccessCallback;
            _showFailCallback = showFailCallback;

            if (!readyToShow)
            {
                readyToShow = CheckGameListReadyToShow();
            }

            waitForOtherAction = false;
            if (forceTimeOut || readyToShow)
            {
                inCheckShowTimeoutCondition = false;
            }

            if(!readyToShow)
            {
                PromotDetailFillItem.SetActive(rootItem, false);
                // The object stays active only during the wait, because Update runs only on an
                // active component and must keep polling.
                PromotDetailFillItem.SetActive(gameObject, inCheckShowTimeoutCondition);
                if(!inCheckShowTimeoutCondition)
                {
                    CloseGameList();
                }
            }
            else if(!gameObject.activeSelf)
            {
                // Once ready, activating the object lets the next Update call DisplayGameList.
                PromotDetailFillItem.SetActive(gameObject, true);
            }
        }

        public void DisplayGameList()
	    {
            readyToShow = true;
	        PromotDetailFillItem.SetActive(rootItem, true);
            PromotDetailFillItem.SetActive(gameObject, true);
        }

	    /// <summary>
	    /// The callbacks are cleared before one is invoked, so a second close cannot fire them
	    /// again. An exception is logged so that unfreezing and hiding still run.
	    /// </summary>
	    public void CloseGameList()
	    {
            inCheckShowTimeoutCondition = false;

            Action tempCallback = readyToShow ? _showSuccessCallback : _showFailCallback;
            _showSuccessCallback = null;
            _showFailCallback = null;
            try {
                if (tempCallback != null)
                {
                    tempCallback();
                }
            }
            catch (Exception ex)
            {
                PromotDebug.LogError((readyToShow ? " Close Game List Success":" Close Game List Fail ") + " Callback Exception : " + ex.Message);
            }

            waitForOtherAction = true;

            if (timeFreezer != null)
            {
                timeFreezer.UnFreezeTime();
            }

            // Only a successful show is hidden after a delay; a failure hides at once.
            if (readyToShow && hideItemDelay > 0)
            {
                DOVirtual.DelayedCall(hideItemDelay, HideItems);
            }
            else
            {
                HideItems();
            }
	    }
        /// <summary>
        /// Invoked directly or from the delayed call in CloseGameList.
        /// </summary>
        void HideItems()
        {
            if(readyToShow)
            {
                hideItemDelay = 0;
            }

	        PromotDetailFillItem.SetActive(rootItem, false);

            if (destroyToClose && readyToShow)
            {
                Destroy(gameObject);
            }
            else
            {
                PromotDetailFillItem.SetActive(gameObject, false);
            }
	    }
	}
}
