namespace AnimationOrTween
{
	/// <summary>
	/// What direction should the animation(s) play?
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signs carry meaning: -1 plays backward, 1 forward, 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
