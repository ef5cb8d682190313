using DG.Tweening;
using UnityEngine;

/// <summary>
/// An image kept hidden until StartShow fades it in (on unscaled time).
/// </summary>
public class FadeImageDisplay : MonoBehaviour
{
	public bool waitForDisplay;
	public CanvasGroup image;
	public float fadeDuration = 0.5f;

	public void StartShow()
	{
		waitForDisplay = false;
		if (image != null)
		{
			image.gameObject.SetActive(true);
			image.alpha = 0;
			image.DOFade(1, fadeDuration).SetUpdate(true);
		}
	}
}
