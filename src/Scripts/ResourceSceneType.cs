/// <summary>
/// 子场景类型总表定义，子场景总表
/// </summary>

public class ResourceSceneType : Singleton<ResourceSceneType>
{
    /// <summary> Resource场景 </summary>
    private const string Type_Scene_Common = "/Common_Resource";
    /// <summary> 家具1001场景 </summary>
    private const string Type_Scene_Furniture_Demo_1001 = "/Furniture_Demo_1001";
    /// <summary> 通用模块1001场景 </summary>
    private const string Type_Scene_Common_Game_Demo_1001 = "/Game_Demo_1001";

    /// <summary>
    /// 子场景资源路劲
    /// </summary>
    public const string Common_Model = Type_Scene_Common + "/model/prefab";
    /// <summary>
    /// Constants are concatenated at compile time, so Common_Ui is "/Common_Resource/ui/prefab".
    /// The values are relative folder parts passed to ResPathMgr.GetResPathAuto.
    /// </summary>
    public const string Common_Ui = Type_Scene_Common + "/ui/prefab";

    public const string Furniture_Demo_1001_Goods = Type_Scene_Furniture_Demo_1001 + "/goods/prefab";

    /// <summary>
    /// EnterGame uses this folder to locate the character model.
    /// </summary>
    public const string Game_Demo_1001_Character = Type_Scene_Common_Game_Demo_1001 + "/characters/prefab";
    public const string Game_Demo_1001_Effect = Type_Scene_Common_Game_Demo_1001 + "/effect/prefab";
    /// <summary>
    /// The sound folder has no prefab part, and SoundMgr passes this value with the clip name to
    /// GetResPathAuto.
    /// </summary>
    public const string Game_Demo_1001_Sound = Type_Scene_Common_Game_Demo_1001 + "/sounds";    
}
