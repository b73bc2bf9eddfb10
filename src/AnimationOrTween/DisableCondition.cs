namespace AnimationOrTween
{
	/// <summary>
	/// When should the collider be disabled?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction: -1 after reverse, 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
