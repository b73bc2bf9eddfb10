/*
 * Plain pairing of an integer id with a GameObject, with no behaviour.
 */
using UnityEngine;
public class NetEffectObj
{
    public int id;
    public GameObject obj ;
}
