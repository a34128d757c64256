/// <summary>
/// How GlobalUIAgent opens a menu: Exclusive replaces the open menus, Floating opens over them.
/// Global, because GameStateResult names it without importing ZaltaRix.
/// </summary>
public enum MenuStyle
{
	Exclusive,
	Floating,
}
