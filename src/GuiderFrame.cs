/// <summary>
/// The tutorial scene's own frame, held by GuiderController.
/// </summary>
public class GuiderFrame : IFrame
{
}
