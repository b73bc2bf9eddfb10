// Replaces NGUI: UISlicedSprite, the 2.x sprite that is always sliced.
/// <summary>
/// Sprite drawn as nine slices.
/// </summary>
public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}
