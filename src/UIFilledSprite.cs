using UnityEngine;

/// <summary>
/// Sprite that always uses the filled type.
/// </summary>
[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
    /// <summary>
    /// Always reports Filled, so the sprite type cannot be switched to another mode.
    /// </summary>
    public override Type type { get { return Type.Filled; } }
}
