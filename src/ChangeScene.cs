using UnityEngine;

/// <summary>
/// Fades the image in, loads loadName at full opacity, then fades out in the new scene and destroys
/// itself.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    /// <summary>
    /// 屏幕贴图
    /// </summary>
    public Texture image;

    /// <summary>
    /// 所设置的颜色中的alpha值影响自身alpha值
    /// </summary>
    public float nowalpha;

    /// <summary>
    ///  加速过程时间
    /// </summary>
    public float addtime = 5;

    /// <summary>
    /// 变黑是渐亮，还是渐暗
    /// </summary>
    public bool isOut = true;

    public string loadName = "";

    public static string lastSceneName = "";

    /// <summary>
    /// s=vt 位移=速度x时间，已知速度，根据所传入的时间差获取位移
    /// </summary>
    private double lastTime;

    /// <summary>
    /// False until the first frame in the new scene, which only restarts the clock.
    /// </summary>
    private bool fadingOut;

    // Use this for initialization
    void Start ()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update ()
    {
        float newTime = Time.realtimeSinceStartup;
        // Uses real time, so the fade still runs while Time.timeScale is zero.
        float elapsed = newTime - (float)lastTime;
        if (isOut)
        {
            // addtime is alpha per second: 2 gives 0.5 s to full opacity and 0.5 s back.
            nowalpha += elapsed * addtime;
            if (nowalpha >= 1)
            {
                nowalpha = 1;
                isOut = false;
                lastSceneName = Application.loadedLevelName;
                Application.LoadLevel(loadName);
            }
        }
        else
        {
            // The load's own time is not faded, so a slow load does not skip the fade-out.
            nowalpha -= fadingOut ? elapsed * addtime : 0;
            fadingOut = true;
            if (nowalpha <= 0)
            {
                Destroy(gameObject);
            }
        }
        lastTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// OnGUI每帧触发
    /// </summary>
    public void OnGUI()
    {
        GUI.depth = 0;  // 控制GUI深度为最高，展示的UI最上层
        Color oldColor = GUI.color;
        GUI.color = new Color(1, 1, 1, nowalpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), image);
        GUI.color = oldColor;
    }

    /// <summary>
    /// 切换场景
    /// </summary>
    /// <param name="scenename">场景设置的名字</param>
    /// <param name="caddtime">黑屏幕变化持续时间</param>
    public static void StartChange(string scenename,float caddtime = 2f)
    {
        // The "changer" name blocks a second overlapping transition; the clone is given that name
        // below.
        if (!GameObject.Find("changer"))
        {
            GameObject changer = Instantiate(Resources.Load("changer")) as GameObject;
            // Kept through the load so the fade-out can run in the next scene.
            DontDestroyOnLoad(changer);
            changer.GetComponent<ChangeScene>().addtime = caddtime;
            changer.GetComponent<ChangeScene>().loadName = scenename;
            changer.name = "changer";
        }
    }
}
