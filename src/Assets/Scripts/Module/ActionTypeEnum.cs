/// <summary>
/// Four action kinds; NULL is the zero and default value.
/// </summary>
public enum ActionTypeEnum
{
	NULL,
	Pose,
	Action,
	Ani
}
