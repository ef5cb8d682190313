using System;
using DG.Tweening;
using UnityEngine;
namespace BRAVONIA.UI
{
    public enum FlyPathType
    {
        Coin
    }

    /// <summary>
    /// Shared flying-money effect: copies of an icon fly to the target of the path type, one after
    /// another, and the callback runs when the last one lands. Runs on unscaled time.
    /// </summary>
    public class FlyingMoneyManage : MonoBehaviour
    {
        static FlyingMoneyManage _instance;
        /// <summary>
        /// How far above the icon the coins rise.
        /// </summary>
        public float flyHeight = 200;
        public float interval = 0.1f;

        public static FlyingMoneyManage GetSigleton()
        {
            if (_instance == null)
            {
                _instance = new GameObject("FlyingMoneyManage").AddComponent<FlyingMoneyManage>();
            }
            return _instance;
        }

        public void PlayAnim(GameObject icon, FlyPathType pathType, float duration, int count, Action callback)
        {
            if (icon == null || count <= 0)
            {
                DOVirtual.DelayedCall(duration, () => { if (callback != null) callback(); }, true);
                return;
            }
            // Coin is the only path: straight up.
            Vector3 target = icon.transform.position + Vector3.up * flyHeight;
            int landed = 0;
            for (int i = 0; i < count; i++)
            {
                GameObject coin = Instantiate(icon, icon.transform.position, icon.transform.rotation);
                coin.transform.SetParent(icon.transform.parent);
                coin.transform.localScale = icon.transform.localScale;
                coin.SetActive(true);
                coin.transform.DOMove(target, duration).SetDelay(i * interval).SetUpdate(true).OnComplete(() =>
                {
                    Destroy(coin);
                    landed++;
                    if (landed == count && callback != null)
                        callback();
                });
            }
        }
    }
}
