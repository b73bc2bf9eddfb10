using UnityEngine;

/// <summary>
/// The project's logging entry points; they hand the text to Unity's log.
/// </summary>
public static class UTools
{
    public static void __LogInfo(object msg)
    {
        Debug.Log(msg);
    }

    public static void __LogWarning(string msg)
    {
        Debug.LogWarning(msg);
    }

    public static void __LogError(string msg)
    {
        Debug.LogError(msg);
    }
}
