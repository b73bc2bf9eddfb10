namespace AnimationOrTween
{
	/// <summary>
	/// When to trigger the animation(s)?
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values follow declaration order, so new triggers go at the end.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
