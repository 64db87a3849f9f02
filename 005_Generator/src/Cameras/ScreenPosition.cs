/// <summary>
/// Part of the screen a camera draws to.
/// </summary>
public enum ScreenPosition
{
	Full,
	TwoLeft,
	TwoRight,
	TwoTop,
	TwoBottom
}
