/// <summary>
/// 资源类型
/// </summary>
public enum ResourceAssetType
{
    /// <summary>
    /// Null is zero, so an unset ResourceAssetType field reads as Null.
    /// </summary>
    Null,
    TextAsset,
    Texture,
    Scene,
    GameObject,
    Audio,
    Animation,
    Mesh,
    Download,
    Object
}
