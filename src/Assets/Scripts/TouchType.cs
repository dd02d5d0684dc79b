/// <summary>
/// The kinds of touch input, from None through Ended.
/// </summary>
public enum TouchType
{
	None, Tap, SwipeUp, SwipeDown, SwipeRight, LongPress, Ended
}
