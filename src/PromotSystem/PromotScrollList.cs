using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PromotSystem
{
    /// <summary>
    /// A scrolling list of promoted games: infos are the games PromotSystemManagers loaded, one
    /// element each.
    /// </summary>
    public class PromotScrollList : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public List<PromotGameInfo> infos
        {
            get { return PromotSystemManagers.Instance().games; }
        }
    }
}
