/*
 * Frame的buff配置的解析类
 */
public class FrameBuff
{
    /// <summary>
    /// One buff entry from a frame's config: the resource to load and where to anchor it.
    /// </summary>
    public string ResName;   //Buff名称
    public FrameAnchoPoint anchor;//Buff出现的锚点
}
