/// <summary>
/// Two shared name strings, compiled as constants inlined into callers.
/// </summary>
public class CommonConst
{
	public const string CircleActionName = "Circle_Action";

	public const string SpecialIdleActionName = "special_idle";
}
