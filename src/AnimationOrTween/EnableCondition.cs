namespace AnimationOrTween
{
	/// <summary>
	/// When should the collider be enabled?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the default.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
