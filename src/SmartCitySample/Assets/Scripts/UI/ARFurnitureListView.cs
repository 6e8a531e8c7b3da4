/*
 * A slide-out furniture catalogue. The constructor fills a fixed list of furniture names and
 * builds one ARFurnitureItemView per name, stacked in a scroll view. The left and right arrows
 * play the panel's position tween forward and back. OnTweenPositionFinish uses isHide and the left
 * arrow's enabled state to tell which way the tween just ran. The delete sprite removes a model
 * through ModelControl.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ARFurnitureListView : BaseUI {


	private UISprite _SprLeftArrow;
	private UISprite _SprRightArrow;
	private UISprite _SprDel;

	private TweenPosition _TweenPosition;

	private UIScrollView _UIScrollView;
	private GameObject _FurnitureList;

	/// <summary>
	/// Each name also becomes a key in furItemDic, so the list must not repeat a name, because
	/// Dictionary.Add throws on a duplicate key.
	/// </summary>
	private List<string> furNameList;
	private string baseUrl = "Model/Furnitue/";

	/// <summary>
	/// True while the panel is in its hidden position. It starts as true.
	/// </summary>
	private bool isHide = true;

	private Dictionary<string,ARFurnitureItemView> furItemDic = new Dictionary<string,ARFurnitureItemView>();

	public ARFurnitureListView(string assetPath) : base (assetPath, false) {
		furNameList = new List<string> ();
		furNameList.Add("Beb_ZYLZ-15-035_ZY");
		furNameList.Add("Bed_GB-1063HFS-03-83_MS");
		furNameList.Add("Bed_GB-3256-03-77_MS");
		furNameList.Add("Bed_GB-3320-03-77_MS");
		furNameList.Add("Cabinet_GB-3270B-01-77_MS");
		furNameList.Add("Cabinet_GB-3271BT-03-77_MS");
		furNameList.Add("Cabinet_GB-3273-04-77_MS");
		furNameList.Add("Cabinet_GB-3285-01-77_MS");
		furNameList.Add("Cabinet_GB-6867-03-73_MS");
		furNameList.Add("chair_zylz15050_0021");
		furNameList.Add("chair_zylz15051_0022");
		furNameList.Add("chair_zylz15052_0023");
		furNameList.Add("chair_zylz15054_0025");
		furNameList.Add("chair_zylz15058_0034");
		furNameList.Add("Light_001");
		furNameList.Add("Light_002");
		furNameList.Add("ornaments_gb10220177_0003");
		furNameList.Add("ornaments_gb32600380_0002");
		furNameList.Add("ornaments_gb68700377_0004");
		furNameList.Add("ornaments_nwBL001_0001");
		furNameList.Add("sofa_ml24984_0010");
		furNameList.Add("sofa_ml28973_0006");
		furNameList.Add("sofa_nw1509F77_0013");
		furNameList.Add("sofa_nwts017_0007");
		furNameList.Add("sofa_nwts018_0008");
		furNameList.Add("table_gb32500477_0008");
		furNameList.Add("table_gb32740377_0009");
		furNameList.Add("table_gb32890177_0001");
		furNameList.Add("teatable_zylz15032_0029");
		furNameList.Add("ty_dt_01");
		furNameList.Add("ty_dt_02");
		furNameList.Add("ty_dt_03");
		UpdateList (furNameList);
	}
	
	protected override void Init() {
		base.Init ();
		_SprLeftArrow = this.GetComponentByName<UISprite> ("SprLeftArrow");
		_SprRightArrow = this.GetComponentByName<UISprite> ("SprRightArrow");
		_SprDel = this.GetComponentByName<UISprite> ("SprDel");
		_TweenPosition = UiObject.GetComponent<TweenPosition> ();
		_UIScrollView = this.GetComponentByName<UIScrollView> ("Scroll View");
		_FurnitureList = GetGameObjectByName ("FurnitureList");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_SprLeftArrow.gameObject).onClick += OnSprLeftArrowClick;
		UIEventListener.Get (_SprRightArrow.gameObject).onClick += OnSprRightArrowClick;
		UIEventListener.Get (_SprDel.gameObject).onClick += OnSprDelClick;
		EventDelegate.Add (_TweenPosition.onFinished, OnTweenPositionFinish);
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		UIEventListener.Get (_SprLeftArrow.gameObject).onClick -= OnSprLeftArrowClick;
		UIEventListener.Get (_SprRightArrow.gameObject).onClick -= OnSprRightArrowClick;
        UIEventListener.Get(_SprDel.gameObject).onClick -= OnSprDelClick;
		EventDelegate.Remove (_TweenPosition.onFinished, OnTweenPositionFinish);
	}
	
	private void UpdateList(List<string> furList){
		this.ClearBaseUIList (furItemDic.Values.ToList());
		furItemDic.Clear ();
		// Items are 170 units apart, going downward, so the third name (index 2) sits at y = -340.
		float deltaY = -170;
		int index = 0;
		foreach (string furName in furList) {
			ARFurnitureItemView view = new ARFurnitureItemView(URLConst.AR_FURNITURE_ITEM_VIEW,furName);
			view.SetParent(_FurnitureList.transform);
			view.UiObject.transform.localPosition = new Vector3(0,index*deltaY,0);
			view.Show();
			furItemDic.Add(furName,view);
			index ++;
		}
		// Called after all items are placed, so the scroll view resets against the full content.
		_UIScrollView.ResetPosition ();
	}
	
	//===============EVENT=================
	private void OnSprLeftArrowClick(GameObject go){
		// The left arrow stays hidden until the reverse tween finishes, and its disabled state is
		// what OnTweenPositionFinish reads.
		_SprLeftArrow.enabled = false;
		_TweenPosition.PlayForward ();
	}
	
	private void OnSprRightArrowClick(GameObject go){
		// Plays only the reverse tween. The left arrow comes back when that tween finishes.
		_TweenPosition.PlayReverse ();
	}

	private void OnSprDelClick(GameObject go){
		Singleton<ModelControl>.Instance.DelModel ();
	}
	
	private void OnTweenPositionFinish(){
		// Trace from hidden: a left click disables the arrow, and the forward tween ends with
		// isHide true, so the else branch sets it to false. The reverse tween then ends with the
		// arrow disabled and isHide false, so the arrow is re-enabled and isHide is true again.
		if (!_SprLeftArrow.enabled && !isHide) {
			_SprLeftArrow.enabled = true;
			isHide = true;
		} else {
			isHide = false;
		}
	}

}
