/*
 * Checks the touch gestures in process. Each test starts a new scene with a ModelRoot carrying
 * FingerControl and one selected model with a box collider at the origin. The tests cover the
 * scale limits of a pinch, the turn from a drag, and that a held press on the action list keeps
 * gestures off the models.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class GestureTests
{
    readonly GameObject model;
    readonly Vector2 atModel, left = new Vector2(540f, 360f), right = new Vector2(740f, 360f);

    public GestureTests()
    {
        Scene.New();
        new GameObject("ModelRoot").AddComponent<FingerControl>();
        model = new GameObject("Model_00001");
        model.AddComponent<BoxCollider>();
        // The origin's screen point, so taps and drags start on the model's collider.
        Vector3 p = Camera.main.WorldToScreenPoint(Vector3.zero);
        atModel = new Vector2(p.x, p.y);
        // Singleton instances outlive a test, so the shared flag and the selection are set again
        // each time.
        Singleton<RuntimeInfo>.Instance.isCancleFinger = false;
        Singleton<EntityInfo>.Instance.ModelSelecting = model;
    }

    [Fact]
    public void PinchKeepsTheScaleFromPointThreeToEight()
    {
        // From 0.32, a pinch of -5 would go below 0.3 and stops there; from 7.98, a pinch of +5
        // stops at 8.
        model.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
        FingerGestures.Pinch(left, right, -5f);
        float smallest = model.transform.localScale.x;
        model.transform.localScale = new Vector3(7.98f, 7.98f, 7.98f);
        FingerGestures.Pinch(left, right, 5f);

        Assert.Equal(0.3f, smallest, 4);
        Assert.Equal(8f, model.transform.localScale.x, 4);
    }

    [Fact]
    public void AnUpwardDragTurnsAboutTheXAxisOnly()
    {
        FingerGestures.Drag(atModel, new Vector2(8f, 40f));

        // A drag of (8,40) turns the model 10 degrees about X and leaves Y and Z at zero.
        Assert.Equal(new Vector3(10f, 0f, 0f), model.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void TouchesOnAnActionListDoNotReachTheModels()
    {
        UIManager.Instance.Init(new GameObject("App"));
        GameObject bg = CommonUtils.GetGameObjectByName("ScrollViewBg", new ARActionListView(URLConst.AR_ACTION_LIST_VIEW).UiObject);
        bool hidden = Singleton<RuntimeInfo>.Instance.isUIHide;

        // While the list background is held, a drag, a two-finger tap and a tap change nothing;
        // after the release, a tap selects the model again.
        bg.SendMessage("OnPress", true);
        FingerGestures.Drag(atModel, new Vector2(40f, 0f));
        FingerGestures.TwoFingerTap(atModel);
        Singleton<EntityInfo>.Instance.ModelSelecting = null;
        FingerGestures.Tap(atModel);
        GameObject selectedWhilePressed = Singleton<EntityInfo>.Instance.ModelSelecting;
        bg.SendMessage("OnPress", false);
        FingerGestures.Tap(atModel);

        Assert.Equal(Quaternion.identity, model.transform.localRotation);
        Assert.Equal(hidden, Singleton<RuntimeInfo>.Instance.isUIHide);
        Assert.Null(selectedWhilePressed);
        Assert.Same(model, Singleton<EntityInfo>.Instance.ModelSelecting);
    }
}
