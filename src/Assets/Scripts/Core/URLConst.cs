/*
 * Holds the asset path strings the app uses and small helpers that join a folder root to an asset
 * name. View and model names are relative keys that the root prefixes and the Url helpers turn
 * into full relative paths. The bundle, version, database and user-data paths are built from
 * Unity's platform directories when the class is first used. Fields without readonly can be
 * reassigned at run time, but the paths derived from them are computed once.
 */
using UnityEngine;

public class URLConst
{
	public const string MODEL_PREFIX = "Model_";

	/// <summary>
	/// Passed to UiAssetUrl, a view key such as LOGIN_VIEW becomes "UI/Prefab/Login/LoginView".
	/// </summary>
	public static string APP_UI = "Common/@@AppUi";

	public static string COMMON_TIP_VIEW = "Common/CommonTipView";

	public static string COMMON_WAITING_VIEW = "Common/CommonWaitingView";

	public static string LOGIN_VIEW = "Login/LoginView";

	public static string LOGIN_TIPS_VIEW = "Login/LoginTipsView";

	public static string MAIN_MENU_VIEW = "MainMenu/MainMenuView";

	public static string RESOURCE_UPDATE_VIEW = "Common/ResourceUpdateView";

	public static string TEST_VIEW = "Test/TestView";

	public static string PHOTO_VIEW = "Test/PhotoView";

	public static string ANI_BUTTON_LIST_VIEW = "Test/AniButtonListView";

	public static string ANI_BUTTON_ITEM_VIEW = "Test/AniButtonItemView";

	public static string AR_MAIN_VIEW = "ARUI/ARMainView";

	public static string AR_ACTION_TYPE_VIEW = "ARUI/ARActionTypeView";

	public static string AR_ACTION_LIST_VIEW = "ARUI/ARActionListView";

	public static string AR_ACTION_ITEM_VIEW = "ARUI/ARActionItemView";

	public static string AR_SHARE_VIEW = "ARUI/ARShareView";

	public static string AR_HELP_VIEW = "ARUI/ARHelpView";

	public static string AR_SCENE_MENU = "ARUI/ARSceneMenuView";

	public static string AR_SCENE_LIST_VIEW = "ARUI/ARSceneListView";

	public static string AR_SCENE_ITEM_VIEW = "ARUI/ARSceneItemView";

	public static string AR_FURNITURE_LIST_VIEW = "ARUI/ARFurnitureListView";

	public static string AR_FURNITURE_ITEM_VIEW = "ARUI/ARFurnitureItemView";

	public static string SPECIAL_EFFECT_EFFECT01 = "effect0_model_appear";

	public static string MODEL_ROOT = "ModelRoot";

	public static string MODEL_BOX_01 = "Model/Prefab/Box01";

	public static string MODEL_GAME_12015 = "Model/Prefab/hero_baisuzhen_12009";

	public static string MODEL_MEINV = "hero_meinv_001";

	public static readonly string AUDIO_ASSET_ROOT = "Audio/";

	public static readonly string UI_ASSET_ROOT = "UI/Prefab/";

	public static readonly string ATLAS_ASSET_ROOT = "UI/Atlas/";

	public static readonly string ATLAS_ICON_ROOT = "Icon/Atlas/";

	public static readonly string FONT_ASSET_ROOT = "Font/";

	public static readonly string RAW_RES_PATH = "Assets/Resources/";

	public static string LocalUpdateBundlePath = "E:/www/gameresouce/";

	public static string RemoteBundlePath = "http://192.168.0.200/gameresouce/";

	/// <summary>
	/// On Android Application.dataPath is the APK file, so the jar:file scheme with "!/" points at
	/// files inside the package's assets folder, not on disk.
	/// </summary>
	public static readonly string LocalBundlePath = "jar:file://" + Application.dataPath + "!/assets/Android/";

	/// <summary>
	/// Static initializers run in textual order, so this must stay above the four paths built from
	/// it, or they would lack this prefix.
	/// </summary>
	public static string LocalCacheBundlePath = Application.persistentDataPath + "/Assetbundles/";

	/// <summary>
	/// For a persistent path P this is P + "/Assetbundles/BundleVersion.xml"; reassigning
	/// LocalCacheBundlePath later leaves it unchanged.
	/// </summary>
	public static string LocalVersionPath = URLConst.LocalCacheBundlePath + "BundleVersion.xml";

	/// <summary>
	/// Same file name as LocalVersionPath, under the remote bundle root.
	/// </summary>
	public static string RomoteVersionPath = URLConst.RemoteBundlePath + "BundleVersion.xml";

	public static string LocalDBBundlePath = URLConst.LocalCacheBundlePath + "Config/sy_base.assetbundle";

	public static string LocalDBSavePath = URLConst.LocalCacheBundlePath + "Config/sy_base.db3";

	public static string LocalFightVideoPath = Application.streamingAssetsPath + "/FightVideo/";

	public static string LocalMailsPath = Application.persistentDataPath + "/Mails/";

	public static string LocalCustomScenePath = Application.persistentDataPath + "/CustomScene/";

	public static string LocalCustomSceneFurniturePath = Application.persistentDataPath + "/CustomSceneFurniture/";

	public static string LocalFavoritePath = Application.persistentDataPath + "/LocalFavorite/";

	public static string LocalUserFilePath = Application.persistentDataPath + "/LocalUserInfo/";

	public static string AudioAssetUrl(string name)
	{
		return URLConst.AUDIO_ASSET_ROOT + name;
	}

	public static string UiAssetUrl(string name)
	{
		return URLConst.UI_ASSET_ROOT + name;
	}

	public static string UIAtlasUrl(string strName)
	{
		return URLConst.ATLAS_ASSET_ROOT + strName;
	}

	public static string UIAtlasIconUrl(string strFolder, string strName)
	{
		// Inserts "/" between folder and name, e.g. ("Hero", "a") gives "Icon/Atlas/Hero/a"; the
		// other helpers add no separator, so their roots end with "/".
		return URLConst.ATLAS_ICON_ROOT + strFolder + "/" + strName;
	}

	public static string FontUrl(string strName)
	{
		return URLConst.FONT_ASSET_ROOT + strName;
	}
}
