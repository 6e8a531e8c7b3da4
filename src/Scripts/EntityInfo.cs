using UnityEngine;

/// <summary>
/// 实体对象 
/// </summary>
public class EntityInfo : Singleton<EntityInfo>
{
    /// <summary> 模型父对象 </summary>
    public GameObject ModelRootObject;
    public GameObject ModelSelecting;
}
