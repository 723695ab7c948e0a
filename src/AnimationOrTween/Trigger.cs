/*
 * Enumerates click, hover, press, activate, double-click and select events, most with separate
 * true and false variants.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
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
