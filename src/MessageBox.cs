using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modal message boxes: a title and a text (localization keys, the text formatted with its
/// parameters) with OK and/or Cancel buttons. One box is on screen at a time; boxes shown
/// meanwhile wait their turn. The chosen button's callback gets the args given to Show.
/// </summary>
public static class MessageBox
{
    public enum MESSAGE_BOX_TYPE
    {
        NONE,       // no button: closed only by ClearAll
        OK,
        OK_CANEL,
        ONLY_OK,
    }

    public enum MESSAGE_TYPE
    {
        TIP,
    }

    public delegate void MessageBoxCallBack(object[] args);

    class Box
    {
        public string title;
        public string text;
        public string[] textParams;
        public object[] args;
        public MessageBoxCallBack onOK;
        public MessageBoxCallBack onCancel;
        public bool bMask;
        public MESSAGE_BOX_TYPE boxType;
        public int depth;
    }

    static Box s_Current;
    static List<Box> s_Waiting = new List<Box>();

    /// <summary>
    /// Text of the box's count input and the key/parameters of the line under it (the buy-count
    /// box of the store).
    /// </summary>
    public static string InputText;
    public static string InputChangeTextKey;
    public static string[] InputChangeTextReplaceText;

    /// <summary>
    /// bMask darkens what lies under the box; depth lifts the box above other panels. The
    /// parameters after depth are the input row's (callbacks, button and input keys) and are
    /// passed empty by every caller.
    /// </summary>
    public static void Show(string title, string text, string[] textParams = null, object[] args = null,
        MessageBoxCallBack onOK = null, MessageBoxCallBack onCancel = null, bool bMask = true,
        MESSAGE_BOX_TYPE boxType = MESSAGE_BOX_TYPE.OK_CANEL, MESSAGE_TYPE msgType = MESSAGE_TYPE.TIP, int depth = 0,
        MessageBoxCallBack onMax = null, MessageBoxCallBack onInputChange = null, string okKey = null, string cancelKey = null,
        string inputKey = null, string[] inputParams = null, string inputText = null, bool bInput = false)
    {
        Box box = new Box();
        box.title = title;
        box.text = text;
        box.textParams = textParams;
        box.args = args;
        box.onOK = onOK;
        box.onCancel = onCancel;
        box.bMask = bMask;
        box.boxType = boxType;
        box.depth = depth;

        if (null == s_Current)
        {
            Display(box);
        }
        else
        {
            s_Waiting.Add(box);
        }
    }

    static void Display(Box box)
    {
        s_Current = box;
        MessageBoxFrame frame = MessageBoxFrame.Instance;
        if (null == frame)
        {
            UTools.__LogInfo("MessageBox: " + box.title + " " + box.text);
            return;
        }
        bool ok = box.boxType != MESSAGE_BOX_TYPE.NONE;
        bool cancel = box.boxType == MESSAGE_BOX_TYPE.OK_CANEL;
        frame.Open(box.title, box.text, box.textParams, ok, cancel, box.bMask, box.depth);
    }

    /// <summary>
    /// Called by the box's buttons: closes the box, runs the callback, then shows the next box.
    /// </summary>
    public static void OnButton(bool ok)
    {
        Box box = s_Current;
        s_Current = null;
        if (null != MessageBoxFrame.Instance)
        {
            MessageBoxFrame.Instance.Close();
        }
        if (null != box)
        {
            MessageBoxCallBack callback = ok ? box.onOK : box.onCancel;
            if (null != callback)
            {
                callback(box.args);
            }
        }
        if (null == s_Current && s_Waiting.Count > 0)
        {
            Box next = s_Waiting[0];
            s_Waiting.RemoveAt(0);
            Display(next);
        }
    }

    /// <summary>
    /// Closes the box on screen and drops the waiting ones; no callback runs.
    /// </summary>
    public static void ClearAll()
    {
        s_Current = null;
        s_Waiting.Clear();
        if (null != MessageBoxFrame.Instance)
        {
            MessageBoxFrame.Instance.Close();
        }
    }
}
