/// <summary>
/// NGUI界面所在的层
/// </summary>
public class LayerNGUI
{
	public const int NGUI = 8;
}
