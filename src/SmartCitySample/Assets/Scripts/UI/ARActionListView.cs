/*
 * Builds a vertical list of animation buttons for the selected model, filtered by action type, and
 * plays them in turn on request. UpdateActionType reads the clips from the model's Animation
 * component and keeps those whose name contains the type name. It then rebuilds the buttons with a
 * circle button first. PlayCircleAction steps through the clip buttons, one per call, and wraps
 * back to the first. These two paths share currActionIndex and the keys of actionItemList.
 */
using UnityEngine;
using Vuforia;
using System.Collections.Generic;
using System.Linq;

public class ARActionListView : BaseUI {

	private GameObject _ActionList;
	private UISprite _SprMore;
	private UISprite _ScrollViewBg;
	private UIScrollView _UIScrollView;

	private ActionTypeEnum currType = ActionTypeEnum.NULL;
	/// <summary>
	/// Keyed by position: -1 is the circle button, and 0 to n-1 are the n clip buttons in list
	/// order.
	/// </summary>
	private Dictionary<int,ARActionItemView> actionItemList = new Dictionary<int,ARActionItemView>();

	/// <summary>
	/// -1 means nothing has played yet for the current list, so the next PlayCircleAction starts at
	/// key 0.
	/// </summary>
	private int currActionIndex = -1;

	public ARActionListView(string assetPath) : base (assetPath, false) {

	}
	
	protected override void Init() {
		base.Init ();
		_ActionList = GetGameObjectByName ("ActionList");
		_SprMore = this.GetComponentByName<UISprite> ("SprMore");
		_ScrollViewBg = this.GetComponentByName<UISprite> ("ScrollViewBg");
		_UIScrollView = this.GetComponentByName<UIScrollView> ("Scroll View");
	}
	
	protected override void InitEvent() {
		base.InitEvent ();
		UIEventListener.Get (_ScrollViewBg.gameObject).onHover += OnScrollViewBgHover;
		UIEventListener.Get (_ScrollViewBg.gameObject).onPress += OnScrollViewBgPress;
	}
	
	protected override void RemoveEvent() {
		base.RemoveEvent ();
		UIEventListener.Get (_ScrollViewBg.gameObject).onHover -= OnScrollViewBgHover;
		UIEventListener.Get (_ScrollViewBg.gameObject).onPress -= OnScrollViewBgPress;
	}

	private void OnScrollViewBgHover(GameObject go,bool state){
		Singleton<RuntimeInfo>.Instance.isCancleFinger = state;
	}
	
	private void OnScrollViewBgPress(GameObject go,bool state){
		Singleton<RuntimeInfo>.Instance.isCancleFinger = state;
	}

	public void UpdateActionType(ActionTypeEnum type){
		// Rebuilds only when the type changes and a model is selected. Picking the same type again
		// keeps the list and its playback position.
		if (currType != type) {
			if(Singleton<EntityInfo>.Instance.ModelSelecting != null){
				currActionIndex = -1;
				currType = type;
				Logger.Log(">>>UpdateActionType "+type);
				GameObject tempObj = Singleton<EntityInfo>.Instance.ModelSelecting;
				var aniList = GetAniInfo(tempObj,type);
				UpdateActionList(aniList,type);				
			}
		}
	}

	private void UpdateActionList(List<string> aniList,ActionTypeEnum type){
		this.ClearBaseUIList(actionItemList.Values.ToList());
		actionItemList.Clear();
		if (aniList != null && aniList.Count>0) {

			// Rows are 90 units apart, going downward.
			float _deltaY = -90;
			int index = -1;
			int poseIndex = 1;
			int actionIndex = 1;
			int aniIndex = 1;

			ARActionItemView circleActionView = new ARActionItemView(URLConst.AR_ACTION_ITEM_VIEW,"Circle_Action");
			circleActionView.SetParent(_ActionList.transform);
			circleActionView.SetName("循环");
			circleActionView.UiObject.transform.localPosition = Vector3.zero;
			circleActionView.Show();
			actionItemList.Add(index,circleActionView);

			foreach(string ani in aniList){
				ARActionItemView actionView =  new ARActionItemView(URLConst.AR_ACTION_ITEM_VIEW,ani);
				actionView.SetParent(_ActionList.transform);
				switch(type){
				case ActionTypeEnum.Pose:
					actionView.SetName("Pose"+(poseIndex++));
					break;
				case ActionTypeEnum.Action:
					actionView.SetName("动作"+(actionIndex++));
					break;
				case ActionTypeEnum.Ani:
					actionView.SetName("舞步"+(aniIndex++));
					break;
				}
				// index is one behind the key this row gets. The first clip (index -1) sits at y =
				// -90 and the second at -180, below the circle button at 0.
				actionView.UiObject.transform.localPosition = new Vector3(0,(index+2)*_deltaY,0);
				actionView.Show();
				index++;
				actionItemList.Add(index,actionView);
			}
			_UIScrollView.ResetPosition();
			// Count includes the circle button, so the more indicator shows once there are five or
			// more clips.
			if (actionItemList.Count >= 6) {
				_SprMore.gameObject.SetActive (true);
			} else {
				_SprMore.gameObject.SetActive (false);
			}
		}
	}

	private List<string> GetAniInfo(GameObject tempObj,ActionTypeEnum type){
		List<string> aniList = null;
		if (tempObj != null) {
			aniList = new List<string>();
			Animation tempAni = tempObj.GetComponent<Animation> ();
			foreach (AnimationState state in tempAni) {
				// A case-insensitive substring match against the enum name. For example, type Pose
				// keeps a clip named "Idle_Pose_01".
				if(state.name.ToLower().Contains(type.ToString().ToLower())){
					aniList.Add(state.name);
				}
			}
			// Reverses the order in which the Animation component listed the clips.
			aniList.Reverse();
		}
		return aniList;
	}

	public void PlayCircleAction(){
		// Count-1 leaves out the circle button. With 3 clips the keys are -1, 0, 1, 2 and Count is
		// 4, so the index runs 0, 1, 2, 0 and so on.
		currActionIndex = (currActionIndex+1)%(actionItemList.Count-1);
		Logger.Log (">>>PlayCircleAction currActionIndex="+currActionIndex);
		if (actionItemList.ContainsKey (currActionIndex)) {
			actionItemList[currActionIndex].Play();
		} else {
			Logger.Log (">>>PlayCircleAni Error currActionIndex="+currActionIndex);
		}
	}

}
