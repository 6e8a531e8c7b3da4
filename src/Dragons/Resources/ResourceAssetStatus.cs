/// <summary>
/// 资源状态
/// </summary>
public enum ResourceAssetStatus
{
    Loading,
    Decompressing,
    Valid,
    Invalid,
    IsCallback
}
