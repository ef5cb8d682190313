/*
 * Holds a current page number and a page limit, which defaults to five.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageSelect : MonoBehaviour {

    public int nowPage;
    public int maxPage = 5;

    

}
