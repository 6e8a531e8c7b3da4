/*
 * A two-sprite menu that publishes ARUI_SCENE_LIST_VIEW_SHOW with SceneTypeEnum.Game or
 * SceneTypeEnum.Shop, so the listener that opens the scene list learns which category was picked.
 */
using UnityEngine;

public class ARSceneMenuView : BaseUI
{
    private UISprite _SprGame;
    private UISprite _SprFurniture;

    public ARSceneMenuView(string assetPath)
        : base(assetPath)
    {
       
    }

    protected override void Init()
    {
        base.Init();
        // Turns off the full-screen mask child that LoadPanel builds. The lookup relies on the
        // prefab root having a UIPanel, since the mask is only created then.
        GetGameObjectByName("UIMaskCollider").SetActive(false);
        _SprGame = GetComponentByName<UISprite>("SprGame");
        _SprFurniture = GetComponentByName<UISprite>("SprFurniture");
    }

    protected override void InitEvent()
    {
        base.InitEvent();
        // Handlers are added with += here and removed with -= in RemoveEvent, so other listeners
        // on the same sprites stay attached.
        UIEventListener.Get(_SprGame.gameObject).onClick += OnSprGameClick;
        UIEventListener.Get(_SprFurniture.gameObject).onClick += OnSprFurnitureClick;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        UIEventListener.Get(_SprGame.gameObject).onClick -= OnSprGameClick;
        UIEventListener.Get(_SprFurniture.gameObject).onClick -= OnSprFurnitureClick;
    }

    private void OnSprGameClick(GameObject go)
    {
        Debug.Log(">>>OnSprGameClick");
        GamePublisher.Publish(EventConst.ARUI_SCENE_LIST_VIEW_SHOW, this, SceneTypeEnum.Game);
    }

    private void OnSprFurnitureClick(GameObject go)
    {
        Debug.Log(">>>OnSprFurnitureClick");
         GamePublisher.Publish(EventConst.ARUI_SCENE_LIST_VIEW_SHOW, this, SceneTypeEnum.Shop);
    }
}
