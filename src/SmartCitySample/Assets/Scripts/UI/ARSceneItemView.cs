/*
 * One scene entry. It picks its icon and label from the scene id. On click it publishes
 * ARUI_SCENE_ENTER with that id, then ARUI_SCENE_LIST_VIEW_EXIT to close the list.
 */
using UnityEngine;

public class ARSceneItemView : BaseUI {

	private int sceneId; 

	private UISprite _SrpIcon;
	private UILabel _LbName;

	public ARSceneItemView(string assetPath,int _sceneId) : base (assetPath, false) {
		sceneId = _sceneId;
		UpdateView (sceneId);
	}

	protected override void Init() {
		base.Init ();
		_SrpIcon = this.GetComponentByName<UISprite> ("SrpIcon");
		_LbName = this.GetComponentByName<UILabel> ("LbName");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get(UiObject).onClick = onSelfClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
	}

	private void UpdateView(int sceneId){
		// Only ids 100 and 200 are handled; any other id leaves the prefab's icon and label as
		// they are.
		if (sceneId == 100) {
			_SrpIcon.spriteName = "IconGame001";
			_LbName.text = "游戏1";
		} else if (sceneId == 200) {
			_SrpIcon.spriteName = "IconShopFurniture";
			_LbName.text = "家具";
		}
	}

	//===============EVENT=================
	private void onSelfClick(GameObject go){
		// The enter event goes out before the exit event.
		GamePublisher.Publish (EventConst.ARUI_SCENE_ENTER,this,sceneId);
		GamePublisher.Publish (EventConst.ARUI_SCENE_LIST_VIEW_EXIT,this);
	}

}
