/*
 * A help overlay whose top sprite publishes ARUI_HELP_VIEW_EXIT when clicked.
 */
using UnityEngine;

public class ARHelpView : BaseUI {

	private UISprite _SprTop;
	
	public ARHelpView(string assetPath) : base (assetPath, false) {

	}
	
	protected override void Init() {
		base.Init ();
		_SprTop = this.GetComponentByName<UISprite> ("SprTop");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprTop.gameObject).onClick = OnSprTopClick;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		// Setting null clears every click handler on the sprite, to match the = assignment in
		// InitEvent.
		UIEventListener.Get (_SprTop.gameObject).onClick = null;
	}

	private void OnSprTopClick(GameObject go){
		GamePublisher.Publish (EventConst.ARUI_HELP_VIEW_EXIT, this);
	}

}
