/*
 * A scene chooser. UpdateType rebuilds the list with a single ARSceneItemView whose id comes from
 * the scene type. Clicking the background publishes ARUI_SCENE_LIST_VIEW_EXIT.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ARSceneListView : BaseUI {

	private UISprite _SprBg;
	private GameObject _SceneList;
	private UIScrollView _UIScrollView;

	/// <summary>
	/// Starts as Null, so constructing with SceneTypeEnum.Null builds no entry.
	/// </summary>
	private SceneTypeEnum type = SceneTypeEnum.Null;
	private Dictionary<int,ARSceneItemView> sceneItemViewDic = new Dictionary<int,ARSceneItemView> ();

	public ARSceneListView(string assetPath,SceneTypeEnum _type) : base (assetPath, false) {	
		UpdateType (_type);
	}

	protected override void Init() {
		base.Init ();
		_SprBg = this.GetComponentByName<UISprite> ("SprBg");
		_SceneList = GetGameObjectByName ("SceneList");
		_UIScrollView = this.GetComponentByName<UIScrollView> ("Scroll View");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprBg.gameObject).onClick = OnSprBgClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
	}

	private void OnSprBgClick(GameObject go){
		GamePublisher.Publish (EventConst.ARUI_SCENE_LIST_VIEW_EXIT, this);
	}

	public void UpdateType(SceneTypeEnum _type){
		// The same type again is ignored, and the existing entry stays.
		if (type != _type) {
			type = _type;
			this.ClearBaseUIList (sceneItemViewDic.Values.ToList());
			sceneItemViewDic.Clear();
			// Game maps to id 100 and Shop to 200. Any other type stays 0, which ARSceneItemView
			// leaves unstyled.
			int index = 0;
			if(type == SceneTypeEnum.Game){
				index = 100;
			}else if(type == SceneTypeEnum.Shop){
				index = 200;
			}
			ARSceneItemView view = new ARSceneItemView(URLConst.AR_SCENE_ITEM_VIEW,index);
			view.SetParent(_SceneList.transform);
			view.UiObject.transform.localPosition = Vector3.zero;
			view.Show();
			// Keyed by scene id. Each rebuild clears the dictionary and adds one entry, so the key
			// cannot repeat.
			sceneItemViewDic.Add(index,view);
			_UIScrollView.ResetPosition ();
		}
	} 

}
