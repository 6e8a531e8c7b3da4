/// <summary>
/// Three scene kinds; Null is the zero and default value.
/// </summary>
public enum SceneTypeEnum
{
	Null,
	Game,
	Shop
}
