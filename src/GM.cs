/*
 * Draws a Unity IMGUI tool for picking a server, logging in and sending system messages, with the
 * screen chosen each frame by the static nStatus. Start loads ServerConfig, and Update lets GMPeer
 * handle one queued event per frame. GMPeer moves the status on from outside: 3 once connected, 4
 * or 5 after the auth reply, and back to 0 on disconnect.
 */
using UnityEngine;

public class GM : MonoBehaviour 
{
	/// <summary>
	/// 0 is the server list, 1 and 5 the login form, 2 connecting, 3 authing and 4 the message
	/// panel; any other value draws only the three labels.
	/// </summary>
	public static int nStatus=0;

	/// <summary>
	/// Layout in pixels: left edge, top, width, row height and extra gap; server rows sit at
	/// nStartT + index * nStartH + nStepH, so the third button (index 2) is at y 50+60+5=115.
	/// </summary>
	private int nStatrL=10;
	private int nStartT=50;
	private int nStartW=300;
	private int nStartH=30;
	private int nStepH=5;

	private string IpSelect=string.Empty;
	private string userName=string.Empty;
	private string userPass=string.Empty;
    private string strCon=string.Empty;
    private string strCon_Color = string.Empty;
	/// <summary>
	/// Static so GMPeer can write them; showMessage carries the auth result.
	/// </summary>
	public static string showMessage=string.Empty;
	public static string showMsg = string.Empty;
	void Start()
	{

		ServerConfig.Init();
	}

	void Update () 
	{
		GMPeer.Instance.UpdateGM_Event();
	}
	

	void OnGUI()	
	{
        GUI.Label(new Rect(50, 500, nStartW, nStartH), showMessage);
		GUI.Label(new Rect(50, nStartT, nStartW, nStartH), IpSelect);
		GUI.Label(new Rect(400, nStartT, nStartW, nStartH), userName);

		if(nStatus == 0)
		{
			int index = 0;
			foreach (var key in ServerConfig.dic)
			{
				if (GUI.Button(new Rect(nStatrL, nStartT + index * nStartH + nStepH, nStartW, nStartH),
					key.Value.name + " ; " + key.Value.IP + ":" + key.Value.port.ToString()))
				{
					IpSelect = key.Value.IP + ":" + key.Value.port.ToString();
					nStatus = 1;
				}
				index++;
			}

		}
		else if(nStatus == 1||nStatus == 5)
		{
			userName = GUI.TextField(new Rect(nStatrL + 50, nStartT + nStartH, nStartW, nStartH), userName, 25);
			userPass = GUI.TextField(new Rect(nStatrL + 50, nStartT + nStartH * 2, nStartW, nStartH), userPass, 25);

			// When already connected only auth is resent; otherwise Connect returns false if a
			// peer already exists, after tearing it down, and the status stays put until the next
			// press.
			if (GUI.Button(new Rect(100, 200, 100, 20), "Start"))
			{			
				GMPeer.Instance.Account = userName;
				GMPeer.Instance.Passwod = userPass;
				if (GMPeer.Instance.Connected)
				{
					GMPeer.Instance.AuthAccount();
					nStatus = 2;
				}
				else
				{
					GMPeer.Instance.GameServerIP = IpSelect;
					bool isConnected = GMPeer.Instance.Connect();
					if (isConnected)
					{
						nStatus = 2;
					}
				}
			
			}
			if (GUI.Button(new Rect(250, 200, 100, 20), "return"))
			{
				nStatus = 0;
				IpSelect = string.Empty;
				userPass = string.Empty;
			}


		}
		else if(nStatus == 2)
		{
			GUI.Label(new Rect(300, nStartT, nStartW, nStartH), "Connect...........");
		}
		else if(nStatus == 3)
		{
			GUI.Label(new Rect(100, nStartT, nStartW, nStartH), "Authing...........");
		}
		else if(nStatus == 4)
		{
		    DoWork();
		}
	}


	void DoWork()
	{
	
		strCon = GUI.TextField(new Rect(nStatrL+50, nStartT + 100, nStartW, nStartH), strCon, 200);
        GUI.Label(new Rect(nStatrL + 50, nStartT + 100 + nStepH+20, nStartW, nStartH), showMsg);
		if (GUI.Button(new Rect(60, 250, 100, 20), "SendMessage"))
		{

			

            // Coloured text, once set, wins over the plain field and is a snapshot: later edits to
            // strCon are ignored until a colour is pressed again or NULL clears it.
            if (strCon_Color != null && strCon_Color != string.Empty)
            {
                GMPeer.Instance.SysMsg(strCon_Color);
            }
            else
            {
               if(strCon != null && strCon != string.Empty)
			    GMPeer.Instance.SysMsg(strCon);
            }
		}
		if (GUI.Button(new Rect(60, 200, 50, 20), "NULL"))
		{
			

           
               strCon_Color = string.Empty;
            
		}
        if (GUI.Button(new Rect(120, 200, 50, 20), "Red"))
        {
            if (strCon != null && strCon != string.Empty && strCon != string.Empty)
            {
                // Wraps the text in colour tags, e.g. "hi" becomes "[FF0000]hi[-]"; an empty field
                // leaves any earlier colour text in place.
                strCon_Color = "[FF0000]" + strCon + "[-]";
            }
        }
        if (GUI.Button(new Rect(180, 200, 50, 20), "Blu"))
        {
            if (strCon != null && strCon != string.Empty && strCon != string.Empty)
            {
                strCon_Color = "[436EEE]" + strCon + "[-]";
            }
        }
        if (GUI.Button(new Rect(240, 200, 50, 20), "Yellow"))
        {
            if (strCon != null && strCon != string.Empty && strCon != string.Empty)
            {
                strCon_Color = "[FFFF00]" + strCon + "[-]";
            }
        }
	}
	
	
	
}
