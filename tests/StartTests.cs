/*
 * Checks the player's start and its quit paths, then a few rules of the event publisher and the UI
 * layer. StartTests and QuitTests run the player with no server, so the download and the model
 * load fail and are logged as errors. Recorder is a listener that logs each event type it gets and
 * can remove another listener while an event is being handed out. StartRuleTests builds objects
 * straight on the engine to check listener order, panel depth and name lookup.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("player")]
public class StartTests
{
    [Fact]
    public void StartShowsMainViewAndSceneMenuAndQuits()
    {
        // "frames x", "key Nope" and "tap 5" are malformed; each must print a bad command line
        // without stopping the run or raising an exception.
        string output = Play.Run(Play.NewData(), Play.NoServer(), "frames 30", "frames x", "key Nope", "tap 5", "screen", "quit");

        Assert.StartsWith("V1.0.1", output);
        Assert.Contains(">>>Screen Width:1280,Height:720", output);
        Assert.Contains(">>>InitManager", output);
        // Each main-view and menu button must appear in the UI dump with a sprite.
        foreach (string button in new[] { "SprGoBack", "SprFocus", "SprReset", "SwitchCamera", "SprBGM", "SprVideo", "SprHelp", "SprTakePicture", "SprGame", "SprFurniture" })
        {
            Assert.Contains("ui       " + button + " sprite=", output);
        }
        Assert.DoesNotContain("SprHongDian", output);
        Assert.Contains("bad command: frames x\nbad command: key Nope\nbad command: tap 5\n", output);
        Assert.Contains("gui: >>>> FPS:", output);
        Assert.Contains("[error] >>>DownloadServerVersionFile Error", output);
        Assert.Contains("[error] >>>InitModelMgr 加载失败！", output);
        Assert.EndsWith("你退出了应用\n", output);
        Assert.DoesNotContain("[exception]", output);
    }
}

[Collection("player")]
public class QuitTests
{
    [Fact]
    public void GoBackQuitsTheApp()
    {
        // GoBack must quit before the screen command runs, so no dump marker is printed.
        string output = Play.Run(Play.NewData(), Play.NoServer(), "frames 3", "click SprGoBack", "screen");

        Assert.EndsWith("你退出了应用\n", output);
        Assert.DoesNotContain("--- screen", output);
    }

    [Fact]
    public void EscapeQuitsOnlyWhenPressedTwiceWithinASecond()
    {
        // The test expects 40 frames to exceed the double-press window: the second Escape only
        // re-arms, the third quits, so exactly one dump appears.
        string output = Play.Run(Play.NewData(), Play.NoServer(), "frames 3", "key Escape", "frames 40", "key Escape", "screen", "key Escape", "screen");

        Assert.Single(Regex.Matches(output, "--- screen"));
        Assert.EndsWith("你退出了应用\n", output);
    }
}

/// <summary>
/// Logs every event type it receives and, if RemoveOnEvent is set, removes that listener from the
/// same event during dispatch.
/// </summary>
class Recorder : IzEventListener
{
    public readonly List<int> Got = new List<int>();
    public IzEventListener RemoveOnEvent;

    public void ProcessEvent(GameEvent evt)
    {
        Got.Add(evt.Type);
        if (RemoveOnEvent != null)
        {
            GamePublisher.Instance.RemoveListener(evt.Type, RemoveOnEvent);
        }
    }
}

[Collection("engine")]
public class StartRuleTests
{
    [Fact]
    public void PublisherHandsEachListenerOnceAndSkipsOneRemovedMeanwhile()
    {
        // first removes second while handling the event; first is registered twice but must be
        // called once per publish, and second must never be called, even on the second publish.
        Recorder first = new Recorder(), second = new Recorder();
        first.RemoveOnEvent = second;
        GamePublisher.Instance.RegisterListener(99001, first);
        GamePublisher.Instance.RegisterListener(99001, first);
        GamePublisher.Instance.RegisterListener(99001, second);

        GamePublisher.Publish(99001, this, "x");
        GamePublisher.Publish(99001, this);

        Assert.Equal(new[] { 99001, 99001 }, first.Got);
        Assert.Empty(second.Got);
    }

    class PanelView : BaseUI
    {
        public PanelView() : base(URLConst.TEST_VIEW, true) { }
    }

    [Fact]
    public void ShowingAViewAgainKeepsItsChildPanelsJustAboveIt()
    {
        // Showing the view twice must keep the child panel at exactly one above the view's depth.
        Scene.New();
        UIManager.Instance.Init(new GameObject("App"));
        PanelView view = new PanelView();
        GameObject child = new GameObject("Child");
        child.transform.parent = view.UiObject.transform;
        child.AddComponent<UIPanel>().depth = 1;

        UIManager.Instance.Show(view);
        UIManager.Instance.Show(view);

        Assert.Equal(view._UIPanel.depth + 1, child.GetComponent<UIPanel>().depth);
    }

    [Fact]
    public void ViewsFindInactiveChildrenByName()
    {
        // The target sits two levels below root and is inactive, so the lookup must search
        // inactive children too; an unknown name returns null.
        Scene.New();
        GameObject root = new GameObject("root");
        GameObject dot = new GameObject("SprHongDian");
        dot.transform.parent = new GameObject("Panel").transform;
        dot.transform.parent.parent = root.transform;
        dot.AddComponent<TweenAlpha>();
        dot.SetActive(false);

        Assert.Same(dot.GetComponent<TweenAlpha>(), CommonUtils.GetComponentByName<TweenAlpha>("SprHongDian", root));
        Assert.Null(CommonUtils.GetGameObjectByName("Missing", root));
    }
}
