using UnityEngine;

//神羽栏界面
public class WingFeatherFrame : IFrame
{
}
