// Stand-in for Unity Standard Assets' GrayscaleEffect image effect: only named as a field type (CameraController); nothing is rendered.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
