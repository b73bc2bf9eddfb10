/*
 * Declares callback delegates taking zero, one or two arguments, and a LoginManager reached
 * through LoginMgr, which creates one instance on its first read and returns that same instance
 * afterwards.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;
using Object = UnityEngine.Object;

public delegate void Callback();

public delegate void Callback<T>(T arg1);

public delegate void Callback<T, U>(T arg1, U arg2);

public class LoginManager
{
    private static LoginManager _instance;

    public static LoginManager LoginMgr
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoginManager();
            }
            return _instance;
        }
    }
}
