/// <summary>
/// Three rotation directions; Null is the zero and default value.
/// </summary>
public enum RotateDirectionEnum
{
	Null,
	Horizontal,
	Vertical
}
