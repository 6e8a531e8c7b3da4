/// <summary>
/// 控制器接口
/// </summary>
public interface IzController
{
}
