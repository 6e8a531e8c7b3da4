/// <summary>
/// Defines integer event ids grouped by feature: the 11000 range for the main menu and common UI,
/// 12000 for test screens, 13000 for the AR interface. Each group opens with a START value and
/// numbers its events upward from it, mostly as SHOW and EXIT pairs for one view, with a few extra
/// actions such as selection, circling, hiding and scene entry. All values are distinct, so an id
/// names one event across groups; a new event should take the next unused number in its group to
/// keep that true.
/// </summary>
public class EventConst
{
	public const int MAIN_MENU_START = 11000;

	public const int MAIN_MENU_SHOW = 11001;

	public const int MAIN_MENU_EXIT = 11002;

	public const int COMMONUI_START = 11100;

	public const int RESOURCE_UPDATE_VIEW_SHOW = 11101;

	public const int RESOURCE_UPDATE_VIEW_EXIT = 11102;

	public const int RESOURCE_UPDATE_INDEX = 11103;

	public const int RESOURCE_UPDATE_PROGRESS = 11104;

	public const int TEST_START = 12000;

	public const int TEST_VIEW_SHOW = 12001;

	public const int TEST_VIEW_EXIT = 12002;

	public const int PHOTO_VIEW_SHOW = 12003;

	public const int PHOTO_VIEW_EXIT = 12004;

	public const int ANI_BUTTON_LIST_VIEW_SHOW = 12005;

	public const int ANI_BUTTON_LIST_VIEW_EXIT = 12006;

	public const int ARUI_START = 13000;

	public const int ARUI_MAIN_VIEW_SHOW = 13001;

	public const int ARUI_MAIN_VIEW_EXIT = 13002;

	public const int ARUI_ACTION_TYPE_VIEW_SHOW = 13003;

	public const int ARUI_ACTION_TYPE_VIEW_EXIT = 13004;

	public const int ARUI_ACTION_TYPE_SELECT = 13005;

	public const int ARUI_ACTION_LIST_VIEW_SHOW = 13006;

	public const int ARUI_ACTION_LIST_VIEW_EXIT = 13007;

	public const int ARUI_ACTION_LIST_CIRCLE = 13008;

	public const int ARUI_ALL_HIDE = 13009;

	public const int ARUI_SHARE_VIEW_SHOW = 13010;

	public const int ARUI_SHARE_VIEW_EXIT = 13011;

	public const int ARUI_HELP_VIEW_SHOW = 13012;

	public const int ARUI_HELP_VIEW_EXIT = 13013;

	public const int ARUI_SCENE_MENU_VIEW_SHOW = 13014;

	public const int ARUI_SCENE_MENU_VIEW_EXIT = 13015;

	public const int ARUI_SCENE_MENU_VIEW_HIDE = 13016;

	public const int ARUI_SCENE_LIST_VIEW_SHOW = 13017;

	public const int ARUI_SCENE_LIST_VIEW_EXIT = 13018;

	public const int ARUI_SCENE_LIST_VIEW_HIDE = 13019;

	public const int ARUI_SCENE_ENTER = 13020;

	public const int ARUI_FURNITURE_LIST_VIEW_SHOW = 13021;

	public const int ARUI_FURNITURE_LIST_VIEW_EXIT = 13022;

	public const int ARUI_FURNITURE_LIST_VIEW_HIDE = 13023;
}
