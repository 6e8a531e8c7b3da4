/*
 * One button in the AR action list, tied to one animation name. A click on the background does one
 * of two things. For the special name "Circle_Action" it publishes the circle-action event. For
 * any other name it asks the model root to play that clip. Play asks for the same clip without a
 * click. Hover and press on the background copy their state into the shared isCancleFinger flag.
 */
using UnityEngine;
using Vuforia;
using System;

public class ARActionItemView : BaseUI {

	private UISprite _SprBg;
	private UILabel _LbName;

	private string aniName = string.Empty;

	public ARActionItemView(string assetPath,string _aniName) : base (assetPath, false) {
		aniName = _aniName;
	}

	protected override void Init() {
		base.Init ();
		_SprBg = this.GetComponentByName<UISprite> ("SprBg");
		_LbName = this.GetComponentByName<UILabel> ("LbName");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprBg.gameObject).onClick += OnSprBgClick;
		UIEventListener.Get (_SprBg.gameObject).onHover += OnSprBgHover;
		UIEventListener.Get (_SprBg.gameObject).onPress += OnSprBgPress;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		UIEventListener.Get (_SprBg.gameObject).onClick -= OnSprBgClick;
		UIEventListener.Get (_SprBg.gameObject).onHover -= OnSprBgHover;
		UIEventListener.Get (_SprBg.gameObject).onPress -= OnSprBgPress;
	}

	private void OnSprBgClick(GameObject go){
		Logger.Log (">>>OnSprBgClick:"+aniName);
		// An empty or null name makes a click do nothing, and Play checks the same way.
		if (!string.IsNullOrEmpty (aniName)) {
			if(aniName == "Circle_Action"){
				Logger.Log(">>>Circle Action ...");
				GamePublisher.Publish(EventConst.ARUI_ACTION_LIST_CIRCLE,this);
			}else{
				// SendMessage calls a method named PlayAni, by name, on the components of the
				// model root object and passes aniName to it.
				Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("PlayAni",aniName);
			}
		}
	}

	private void OnSprBgHover(GameObject go,bool state){
		// The flag is true while the pointer hovers over or presses the background, and false when
		// it leaves or is released.
		Singleton<RuntimeInfo>.Instance.isCancleFinger = state;
	}
	
	private void OnSprBgPress(GameObject go,bool state){
		Singleton<RuntimeInfo>.Instance.isCancleFinger = state;
	}

	public void SetName(string _name){
		_LbName.text = _name;
	}

	public void Play(){
		if (!string.IsNullOrEmpty (aniName)) {
			Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("PlayAni",aniName);
		}
	}

}
