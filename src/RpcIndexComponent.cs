/*
 * Maps RPC method names to byte shortcuts by their position in RpcIndex, and the component
 * survives scene loads.
 */
using UnityEngine;

public class RpcIndexComponent : MonoBehaviour
{

    public string[] RpcIndex;
    public void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public byte GetShortcut(string method)
    {
        for (int i = 0; i < RpcIndex.Length; i++)
        {
            string entry = RpcIndex[i];
            if (entry.Equals(method))
            {
                return (byte)i;
            }
        }


        // Unknown names return 255.
        return byte.MaxValue;
    }
}
