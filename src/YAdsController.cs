/*
 * Wraps calls into the Android activity for banner, interstitial, full-screen and rewarded video
 * ads, with timers and percentage odds deciding when each shows. The static constructor seeds the
 * odds and intervals, and Start keeps the object across scenes when an AndroidCallUnity object
 * exists, shows the bottom banner and schedules GetOpen, which overwrites those values from an
 * eleven-int array returned by the activity. Update then requests a rewarded video and an
 * interstitial whenever their intervals pass. Callers set LiftAction or CoinAction before
 * ShowVideo, and AndroidSdkResult pays and clears them when a result containing success arrives.
 */
using System;
using UnityEngine;

public class YAdsController : MonoBehaviour
{
    /// <summary>
    /// 展示视频 读取后台（分钟）
    /// </summary>
    private static float VideoTime = 8 * 60f;

    /// <summary>
    /// Time.time of the last timed rewarded video; being static, it is shared by every instance and
    /// reset by Start and Update.
    /// </summary>
    private static float currentVideoTime = 0;

    //激励视频奖励
    public static int RewardLifeNum = 1; //增加生命
    /// <summary>
    /// Set from the second backend value by GetOpen, and back to 20 when parsing fails.
    /// </summary>
    public static int RewardCoinNum = 20; //红宝石

    /// <summary>
    /// 插屏概率 读取后台 顺序为 1相应 2挖宝箱 3结算 4复活
    /// </summary>
    private static int[] InsertArray = new[] {100, 100, 50, 50};

    /// <summary>
    /// 全屏数组 顺序为 1开始 2结束 3隔关
    /// </summary>
    private static int[] FullVidioArray = new[] {50, 30, 100};

    /// <summary>
    /// Time.time of the last timed interstitial, compared against InteractionTime in Update.
    /// </summary>
    private static float currentInteraction = 0;

    /// <summary>
    /// Held in seconds: GetOpen multiplies the backend minutes by 60, so 2 gives 120.
    /// </summary>
    private static float InteractionTime = 2 * 60f; //展示插屏时间

    /// <summary>
    /// Runs after the field initializers, so VideoTime starts at 300 seconds rather than 480, and
    /// every value matches GetOpen's fallback until GetOpen runs.
    /// </summary>
    static YAdsController()
    {
        RewardLifeNum = 1;
        RewardCoinNum = 20;
        VideoTime = 5 * 60;
        InsertArray[0] = 100;
        InsertArray[1] = 100;
        InsertArray[2] = 50;
        InsertArray[3] = 50;
        InteractionTime = 2 * 60;
        FullVidioArray[0] = 50;
        FullVidioArray[1] = 30;
        FullVidioArray[2] = 100;
    }

    public static void ShowToast(string message)
    {
        // Each Android call looks up the current activity through UnityPlayer and calls a Java
        // method by its string name, so these names must match methods on that activity.
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowToast", message);
        Debug.LogError("YAdsController ShowToast " + message);
    }

    public static void Exit()
    {
        Debug.LogError("YAdsController Exit ");
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("logout");
    }

    // Start is called before the first frame update
    /// <summary>
    /// 初始化插屏 激励 banner
    /// </summary>
    void Start()
    {
        Debug.LogError("yyy YAdsController  " + gameObject.name);
        //是否是第一个场景 是才不销毁 并监听返回值
        if (GameObject.Find("AndroidCallUnity"))
        {
            // Only kept when an AndroidCallUnity object is in the scene; otherwise this controller
            // is destroyed on the next scene load like any other object.
            DontDestroyOnLoad(transform.gameObject);
        }

        // Invoke finds GetOpen by its name, so renaming that method stops the backend values from
        // loading; for the first five seconds the static constructor values apply.
        Invoke("GetOpen", 5f); //从后台获取配置
        currentVideoTime = Time.time; //视频倒计时
        currentInteraction = Time.time; //插屏倒计时

        ShowBanner("BOTTOM");
    }

    /// <summary>
    /// 插屏展示
    /// type展示类型1相应 2挖宝箱 3结算 4复活 charKEEP换角色弹出
    /// </summary>
    public static void ShowInsert(int type, string desc)
    {
        // The banner is requested on every call, even when the odds below then skip the
        // interstitial.
        ShowBanner("BOTTOM");
        // Types 1 to 4 each roll against their own InsertArray slot; any other type, such as the 5
        // that Update passes, skips the roll and always reaches the Java call.
        if (type == 1)
        {
            if (!Rate(InsertArray[0]))
            {
                Debug.LogError("ShowInsert类型" + type + "概率不展示,概率为" + InsertArray[0]);
                return;
            }
        }
        else if (type == 2)
        {
            if (!Rate(InsertArray[1]))
            {
                Debug.LogError("ShowInsert类型" + type + "概率不展示,概率为" + InsertArray[1]);
                return;
            }
        }
        else if (type == 3)
        {
            if (!Rate(InsertArray[2]))
            {
                Debug.LogError("ShowInsert类型" + type + "概率不展示,概率为" + InsertArray[2]);
                return;
            }
        }
        else if (type == 4)
        {
            if (!Rate(InsertArray[3]))
            {
                Debug.LogError("ShowInsert类型" + type + "概率不展示,概率为" + InsertArray[3]);
                return;
            }
        }

        Debug.LogError("YAdsController ShowInsert" + type + " " + desc);
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showInteractionAD", type, desc);
    }

    /// <summary> 
    /// 关闭banner ，过场景关
    /// </summary>
    public static void CloseBanner()
    {
        Debug.LogError("YAdsController CloseBanner");
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("closeBannerAD");
    }

    //激励视频奖励方法
    public static System.Action<int> LiftAction = null;
    public static System.Action<int> CoinAction = null;
    /// <summary>
    /// Unlike the other two, VidioAction is never cleared, and Update calls it right after
    /// requesting the timed video rather than waiting for a result.
    /// </summary>
    public static System.Action<int> VidioAction;

    /// <summary>
    /// 收到安卓回调？
    /// </summary>
    /// <param name="result"></param>
    public void AndroidSdkResult(string result)
    {
        Debug.LogError(result + "返回值");
        // Any result containing "success" fires the pending callbacks; ShowVideo has dropped those
        // of the other video types.
        if (result.Contains("success"))
        {
            // Each callback is cleared after it fires, so one success pays it only once; both
            // receive 0 as their argument.
            if (LiftAction != null)
            {
                Debug.LogError("激励视频加能量");
                LiftAction(0);
                LiftAction = null;
            }

            if (CoinAction != null)
            {
                Debug.LogError("激励视频加砖石");
                CoinAction(0);
                CoinAction = null;
            }
        }
    }

    //计时展示视频
    public void Update()
    {
        // With VideoTime at 300, a session whose Start ran at Time.time 0 requests the timed video
        // once Time.time passes 300, then again after 600.
        if (Time.time - currentVideoTime > VideoTime)
        {
            currentVideoTime = Time.time;
            // Type 3 drops any pending LiftAction or CoinAction, because ShowVideo clears the
            // callbacks of other types.
            ShowVideo(3, "五分钟激励");

            if (VidioAction != null)
            {
                VidioAction(0);
            }
        }

        //计时展示视插屏
        if (Time.time - currentInteraction > InteractionTime)
        {
            currentInteraction = Time.time;
            ShowInsert(5, "两分钟插屏");
        }
    }

    /// <summary>
    /// 全屏视频展示
    /// type展示类型1开始 2死亡 3隔关展示
    /// </summary>
    public static void ShowFullVideo(int type, string desc)
    {
        // Types 1 to 3 roll against their FullVidioArray slot and other types show without a roll;
        // type and desc are only logged, not passed to the Java call.
        if (type == 1)
        {
            if (!Rate(FullVidioArray[0]))
            {
                Debug.LogError("ShowFullVideo类型" + type + "概率不展示,概率为" + FullVidioArray[0]);
                return;
            }
        }

        if (type == 2)
        {
            if (!Rate(FullVidioArray[1]))
            {
                Debug.LogError("ShowFullVideo类型" + type + "概率不展示,概率为" + FullVidioArray[1]);
                return;
            }
        }

        if (type == 3)
        {
            if (!Rate(FullVidioArray[2]))
            {
                Debug.LogError("ShowFullVideo类型" + type + "概率不展示,概率为" + FullVidioArray[2]);
                return;
            }
        }

        Debug.LogError("YAdsController ShowFullVideo" + type + " " + desc);
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showFullRewardVideo");
    }

    /// <summary>
    /// banner广告
    /// </summary>
    public static void ShowBanner(string pos)
    {
        Debug.LogError("YAdsController ShowBanner " + pos);
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showBannerAD", new object[] {pos});
    }

    /// <summary>
    /// 激励视频展示
    /// type展示类型1能量 2钻石 3隔时奖励
    /// </summary>
    public static void ShowVideo(int type, string desc)
    {
        Debug.LogError("YAdsController ShowVideo" + type + " " + desc);
        // A reward left pending by an earlier video of another type is not paid for this one.
        if (type != 1) LiftAction = null;
        if (type != 2) CoinAction = null;
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showRewardVideo", new object[] {type, desc});
    }


    /// <summary>
    /// 获取后台配置的数值
    /// </summary>
    void GetOpen()
    {
        try
        {
            AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
            // Read by position in the same order as the fallback below: life reward, coin reward,
            // video minutes, four interstitial odds, interstitial minutes, three full-video odds.
            int[] dataArray = jo.Call<int[]>("GetCustomText");
            if (dataArray == null)
            {
                // These match the static constructor values, so a null reply leaves every setting
                // as it was.
                dataArray = new[] {1, 20, 5, 100, 100, 50, 50, 2, 50, 30, 100};
            }

            // 打印数组元素
            for (int i = 0; i < dataArray.Length; i++)
            {
                Debug.LogError(string.Format("第{0}个元素={1}", i, dataArray[i]));
            }

            RewardLifeNum = dataArray[0];
            RewardCoinNum = dataArray[1];
            // Minutes become seconds here, so a value of 5 gives a VideoTime of 300.
            VideoTime = dataArray[2] * 60;
            InsertArray[0] = dataArray[3];
            InsertArray[1] = dataArray[4];
            InsertArray[2] = dataArray[5];
            InsertArray[3] = dataArray[6];
            InteractionTime = dataArray[7] * 60;
            FullVidioArray[0] = dataArray[8];
            FullVidioArray[1] = dataArray[9];
            FullVidioArray[2] = dataArray[10];
        }
        catch (Exception e)
        {
            // An array shorter than eleven throws at its first missing index and lands here, and
            // every value, including any already copied above, goes back to the defaults.
            Debug.LogError("后台配置数据解析错误=" + e.Message);
            RewardLifeNum = 1;
            RewardCoinNum = 20;
            VideoTime = 5 * 60;
            InsertArray[0] = 100;
            InsertArray[1] = 100;
            InsertArray[2] = 50;
            InsertArray[3] = 50;
            InteractionTime = 2 * 60;
            FullVidioArray[0] = 50;
            FullVidioArray[1] = 30;
            FullVidioArray[2] = 100;
        }
    }

    /// <summary>
    /// 概率
    /// </summary>
    public static bool Rate(int rate)
    {
        // Random.Range(0, 100) returns 0 to 99, so 100 always passes, 0 never does, and 50 passes
        // 50 times in 100.
        return rate > UnityEngine.Random.Range(0, 100);
    }
}
