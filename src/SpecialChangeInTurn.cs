using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of its items at a time. Each ChangeNext moves to the next item, wrapping around, so
/// the first call shows the first item.
/// </summary>
public class SpecialChangeInTurn : MonoBehaviour
{
    public List<GameObject> items = new List<GameObject>();
    public int nowIndex = -1;

    public void ChangeNext()
    {
        nowIndex = (nowIndex + 1) % items.Count;
        for (int i = 0; i < items.Count; i++)
        {
            UnlockTypePanel.ToggleOjectActive(items[i], i == nowIndex);
        }
    }
}
