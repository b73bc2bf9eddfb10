/*
 * Holds inspector-set camera bounds, defaulting to left -16, right 16, top -4 and bottom 28.
 */
using UnityEngine;

public class CameraLimit : MonoBehaviour
{
    public float cameraLeft = -16f;      //left
    public float cameraRight = 16f;     //right
    public float cameraTop = -4f;        // top
    public float cameraButtom = 28f;   //buttom
}
