/*
 * Static entry points for starting, configuring, and sending events and payments; every method
 * body here is empty, so calls have no effect.
 */
using UnityEngine;

public class Partytrack
{
    /// <summary>
    /// These are public static and not readonly, so any caller can reassign them.
    /// </summary>
    public static string UUID = "uuid";
    public static string UDID = "udid";
    public static string ClientID = "client_id";

    static public void start(int app_id, string app_key)
    {
    }

    static public void openDebugInfo()
    {
    }

    static public void setConfigure(string name, string svalue)
    {
    }

    static public void sendEvent(int event_id)
    {
    }

    static public void sendEvent(string event_name)
    {
    }
	
	static public void sendPayment(string item_name,int item_num,string item_price_currency,double item_price)
	{
	}

    static public void disableAdvertisementOptimize()
    {
    }
}
