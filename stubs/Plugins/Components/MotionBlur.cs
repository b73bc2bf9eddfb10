// Stand-in for Unity Standard Assets' MotionBlur image effect: only named as a field type (CameraController); nothing is rendered.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
