/// <summary>
/// The two screen shapes, 4:3 and widescreen.
/// </summary>
public enum AspectRatio
{
	FourByThree, Widescreen
}
