using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
namespace BRAVONIA.UI
{
    public static class FirstPurchaseControl
    {
        /// <summary>
        /// An active copy of prefab under parent, keeping the prefab's local scale.
        /// </summary>
        public static GameObject CopyObj(GameObject prefab, Transform parent)
        {
            GameObject copy = Object.Instantiate(prefab);
            copy.transform.SetParent(parent, false);
            copy.transform.localScale = prefab.transform.localScale;
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Orders items by the position of their Key in the game data's display order (the outlets
        /// order with useOutLetsOrder). With cullByOrder, items not in the order are dropped;
        /// otherwise they follow the listed ones in their old order.
        /// </summary>
        public static void SortListOrder<T>(ref List<T> list, bool useOutLetsOrder, bool cullByOrder) where T : IGDEData
        {
            GDEGameData gameData = Main.Sington().GetData();
            List<string> order = useOutLetsOrder ? gameData.firstPurchaseOutletsOrder : gameData.firstPurchaseOrder;
            List<T> result = list.Where(x => order.Contains(x.Key)).OrderBy(x => order.IndexOf(x.Key)).ToList();
            if (!cullByOrder)
                result.AddRange(list.Where(x => !order.Contains(x.Key)));
            list = result;
        }
    }
}
