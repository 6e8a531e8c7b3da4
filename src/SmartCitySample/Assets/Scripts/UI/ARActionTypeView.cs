/*
 * Three type buttons for the AR action panel. Each click publishes ARUI_ACTION_TYPE_SELECT with
 * its own ActionTypeEnum value: Pose, Action or Ani. These are the values
 * ARActionListView.UpdateActionType uses to filter clip names. Handlers are attached in InitEvent
 * and detached in RemoveEvent.
 */
using UnityEngine;

public class ARActionTypeView : BaseUI {

	private UISprite _SprPose;
	private UISprite _SprAction;
	private UISprite _SprAni;
	
	public ARActionTypeView(string assetPath) : base (assetPath, false) {
		
	}
	
	protected override void Init() {
		base.Init ();
		_SprPose = this.GetComponentByName<UISprite> ("SprPose");
		_SprAction = this.GetComponentByName<UISprite> ("SprAction");
		_SprAni = this.GetComponentByName<UISprite> ("SprAni");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprPose.gameObject).onClick += OnSprPoseClick;
		UIEventListener.Get (_SprAction.gameObject).onClick += OnSprActionClick;
		UIEventListener.Get (_SprAni.gameObject).onClick += OnSprAniClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		UIEventListener.Get (_SprPose.gameObject).onClick -= OnSprPoseClick;
		UIEventListener.Get (_SprAction.gameObject).onClick -= OnSprActionClick;
		UIEventListener.Get (_SprAni.gameObject).onClick -= OnSprAniClick;
	}
	
	
	//===============EVENT=================
	private void OnSprPoseClick(GameObject go){
		Logger.Log("OnSprPoseClick ...");
		// The sender is this view, and the chosen type travels as the extra argument.
		GamePublisher.Publish(EventConst.ARUI_ACTION_TYPE_SELECT,this,ActionTypeEnum.Pose);
	}
	
	private void OnSprActionClick(GameObject go){
		Logger.Log("OnSprActionClick ...");
		GamePublisher.Publish(EventConst.ARUI_ACTION_TYPE_SELECT,this,ActionTypeEnum.Action);
	}
	
	private void OnSprAniClick(GameObject go){
		Logger.Log("OnSprAniClick ...");
		GamePublisher.Publish(EventConst.ARUI_ACTION_TYPE_SELECT,this,ActionTypeEnum.Ani);
	}
}
