/*
 * One furniture button. It shows an icon whose sprite name is the furniture name. On click it gets
 * a prefab path for that name from ResPathMgr and asks ModelControl to add the model.
 */
using UnityEngine;

public class ARFurnitureItemView : BaseUI {

	private UISprite _SprIcon;

	private string baseUrl = "Model/Furniture";
	private string furName = string.Empty;

	public ARFurnitureItemView(string assetPath,string _furName) : base (assetPath, false) {
		furName = _furName;
		_SprIcon.spriteName = furName;
	}
	
	protected override void Init() {
		base.Init ();
		_SprIcon = this.GetComponentByName<UISprite> ("SprIcon");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		// Assigning with = replaces any click handler already on the root object instead of adding
		// to it.
		UIEventListener.Get(UiObject).onClick = onSelfClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
        UIEventListener.Get(UiObject).onClick -= onSelfClick;
	}
	
	//===============EVENT=================
	private void onSelfClick(GameObject go){
		Logger.Log (">>>OnSprIconClick furName:"+furName);
		string tempPath = string.Format ("{0}/{1}/{1}",baseUrl,furName);
		// This path replaces the one built from baseUrl just above, so only the ResPathMgr result
		// reaches AddModel.
		tempPath = Singleton<ResPathMgr>.Instance.GetResPathAuto("/Furniture_Demo_1001/goods/prefab",furName);
		Singleton<ModelControl>.Instance.AddModel (tempPath,string.Empty,null);
	}

}
