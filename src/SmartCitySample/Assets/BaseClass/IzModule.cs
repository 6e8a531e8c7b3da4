/// <summary>
/// 模块接口
/// </summary>
public interface IzModule
{
    /// <summary>
    /// A plain interface method: Unity calls it each frame only if the implementing class is a
    /// MonoBehaviour.
    /// </summary>
    void Update();
}
