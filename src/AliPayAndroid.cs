/*
 * Starts a payment through an Android Java object. AliAndroidPay stores the amount, goods,
 * description and order in fields, creates the partner object, gets the Unity player's current
 * Activity and queues PayActive on that Activity's UI thread. PayActive then passes the stored
 * fields, the Activity and two notify URLs to the Java Pay method.
 */
using System.Security.Cryptography;
using UnityEngine;

public class AliPayAndroid
{
    private AndroidJavaObject partner;
    private float m_num;
    private string m_goods;
    private AndroidJavaObject curAc; // 当前安卓应用程序的Activity，必须用Android JNI调用der Java方法，需要把这个Activity传过去
    private string m_Des;
    private string m_order;

    public static AliPayAndroid instance = new AliPayAndroid();

    public void AliAndroidPay(float num, string goods,string Des, string order)
    {
        m_num = num;
        m_goods = goods;
        m_Des = Des;
        m_order = order;
        partner = new AndroidJavaObject("com.alipay.android.msp.demo.ExternalPartner");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        curAc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // PayActive runs later on the UI thread and reads the fields only then, so they must be
        // set before this call.
        curAc.Call("runOnUiThread", new AndroidJavaRunnable(PayActive));
    }

    private void PayActive()
    {
        partner.Call("Pay", m_num, m_goods, m_Des, curAc, m_order, Localization.instance.Get("noty_url"), LoginInfo.Instance.Get("NOTY_URL"), string.Empty);
    }
}
