using System;
using DG.Tweening;
using UnityEngine;
namespace BRAVONIA.UI
{
    /// <summary>
    /// Coin burst on a shop row: the object pops from zero to its scale, then hides and calls back.
    /// Runs on unscaled time.
    /// </summary>
    public class CoinExplode : MonoBehaviour
    {
        public float duration = 0.5f;

        public void PlayAnim(Action callback)
        {
            // A burst still running is finished first (its callback fires, its scale comes back),
            // so the scale read below is always the full one.
            transform.DOKill(true);
            Vector3 scale = transform.localScale;
            gameObject.SetActive(true);
            transform.localScale = Vector3.zero;
            transform.DOScale(scale, duration).SetEase(Ease.OutExpo).SetUpdate(true).OnComplete(() =>
            {
                gameObject.SetActive(false);
                transform.localScale = scale;
                if (callback != null)
                    callback();
            });
        }
    }
}
