/*
 * Drives the whole player through scripted command lists and checks the text it prints. Run gives
 * each start a fresh data folder and cuts the output at every "--- screen" marker, so s[0] holds
 * everything printed before the first dump, and s[n] holds the nth dump plus the logs of the
 * commands run after it, up to the next dump. Game and Shop are command prefixes that open a scene
 * from the scene menu. The data field keeps the folder of the latest run so a test can inspect the
 * files written there. ActionListTests instead builds one view directly on the engine, with no
 * player.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit does not run tests of one collection in parallel, and it fills the constructor's
/// ResourceServer from a fixture, so every test here uses the same server.
/// </summary>
[Collection("player")]
public class ScreenTests
{
    readonly ResourceServer server;
    /// <summary>
    /// Set by Run; a test may read files from it only after Run has returned.
    /// </summary>
    string data;

    public ScreenTests(ResourceServer server) { this.server = server; }

    // a new start that runs the hot update, then the user's commands; the output cut at each screen
    string[] Run(params string[] commands)
    {
        data = Play.NewData();
        // The leading 60 frames let the start finish before the user's commands, and the trailing
        // quit ends the session so the whole output comes back.
        return Play.Run(data, server.Url, new[] { "frames 60" }.Concat(commands).Append("quit").ToArray()).Split("--- screen");
    }

    /// <summary>
    /// Opens the scene menu, enters its item and waits three frames so the scene is on screen
    /// before the next command.
    /// </summary>
    static readonly string[] Game = { "click SprGame", "click ARSceneItemView(Clone)", "frames 3" };
    static readonly string[] Shop = { "click SprFurniture", "click ARSceneItemView(Clone)", "frames 3" };

    [Fact]
    public void SceneMenuOpensTheListOfEachKindAndAnItemEntersItsScene()
    {
        // Dumps map as: s[1] game list, s[2] furniture list, s[3] after entering the furniture
        // scene, s[4] after reopening the menu, s[5] after clicking the background.
        string[] s = Run("click SprGame", "screen", "click SprFurniture", "screen", "click ARSceneItemView(Clone)", "frames 2", "screen", "click SprGame", "screen", "click SprBg", "frames 2", "screen");

        Assert.Single(Regex.Matches(s[1], @"ARSceneItemView\(Clone\)"));
        Assert.Contains("SrpIcon sprite=IconGame001", s[1]);
        Assert.Contains("LbName label=游戏1", s[1]);
        Assert.Single(Regex.Matches(s[2], @"ARSceneItemView\(Clone\)"));
        Assert.Contains("SrpIcon sprite=IconShopFurniture", s[2]);
        Assert.Contains("LbName label=家具", s[2]);
        // Entering an item must close the scene list and open the furniture list, and a background
        // click must close the menu again.
        Assert.DoesNotContain("ARSceneListView", s[3]);
        Assert.Contains("ARFurnitureListView(Clone) panel", s[3]);
        Assert.Contains("ARSceneListView(Clone) panel", s[4]);
        Assert.DoesNotContain("ARSceneListView", s[5]);
    }

    [Fact]
    public void GameSceneBringsTheHeroWithItsEffectAndTheActionTypes()
    {
        // The 60 frames between the two dumps are what makes the appear effect expected to be gone
        // in s[2].
        string[] s = Run(Game.Append("screen").Append("frames 60").Append("twodrag 400 0").Append("screen").ToArray());

        Assert.Contains("  Model_00001 pos=(0,0,0) rot=(0,0,0) scale=(1,1,1) screen=(640,297.65) clip=-\n    effect0_model_appear(Clone) pos=(0,0,0)", s[1]);
        Assert.Contains("ARActionTypeView(Clone) panel", s[1]);
        Assert.DoesNotContain("effect0_model_appear", s[2]);
        // The 400-pixel two-finger drag is expected to move the hero 0.1 along x only.
        Assert.Contains("  Model_00001 pos=(0.1,0,0)", s[2]);
    }

    [Fact]
    public void ActionListsPlayClipsThenIdleAndTheCircleTakesTurns()
    {
        // A numeric argument clicks that numbered match, so "click SprBg 6" hits the sixth SprBg
        // in the list; the 320 and 20 frame waits check the clip ending (clip=-) and idle
        // starting.
        string[] s = Run(Game.Concat(new[] { "click SprPose", "screen", "click SprAni", "screen", "click SprBg 6", "frames 2", "screen",
            "frames 320", "screen", "frames 20", "screen", "click SprBg 1", "frames 160", "click SprBg 1", "frames 2", "screen" }).ToArray());
        string all = string.Join("", s);

        // [^$]* matches any run of text without a dollar sign, newlines included, so this checks
        // that the three labels appear in this order anywhere in the dump.
        Assert.Matches("LbName label=循环[^$]*LbName label=Pose1[^$]*LbName label=Pose2", s[1]);
        Assert.DoesNotContain("SprMore", s[1]);
        Assert.Matches("LbName label=循环[^$]*LbName label=舞步1[^$]*LbName label=舞步5", s[2]);
        Assert.Contains("SprMore", s[2]);
        Assert.Contains("Model_00001 pos=(0,0,0) rot=(0,0,0) scale=(1,1,1) screen=(640,297.65) clip=ani_dance30", s[3]);
        Assert.Contains("playing=ani_dance30", s[3]);
        Assert.Contains("clip=-", s[4]);
        Assert.Contains("clip=special_idle", s[5]);
        Assert.Contains("clip=ani_dance33", s[6]);
        // Joining all segments collects every PlayAni log; the exact list shows that the two
        // clicks on the first item played ani_dance34 and then ani_dance33, and that no other clip
        // started.
        Assert.Equal(new[] { "ani_dance30", "special_idle", "ani_dance34", "ani_dance33" }, Regex.Matches(all, ">>>PlayAni (.*)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void ShopAddsSlidesAndDeletesFurnitureAndTheGameSceneClearsIt()
    {
        // Model numbers count up: the third furniture item becomes Model_00001 and is deleted,
        // item 1 becomes Model_00002, and the game hero becomes Model_00003.
        string[] s = Run(Shop.Concat(new[] { "click ARFurnitureItemView(Clone) 3", "frames 3", "screen", "click SprDel", "frames 2", "screen", "click SprDel",
            "click SprLeftArrow", "frames 20", "screen", "click SprRightArrow", "frames 20", "screen", "click ARFurnitureItemView(Clone) 1", "frames 3" }).Concat(Game).Append("screen").ToArray());

        Assert.Equal(32, Regex.Matches(s[1], @"ARFurnitureItemView\(Clone\)").Count);
        // The click log is printed before the first dump, so it is in s[0].
        Assert.Contains(">>>OnSprIconClick furName:Bed_GB-3256-03-77_MS", s[0]);
        Assert.Contains("  Model_00001 pos=(0,-0.8,5) rot=(0,180,0) scale=(1,1,1)", s[1]);
        Assert.DoesNotContain("Model_", s[2]);
        // The second SprDel click has nothing selected and must only show the toast.
        Assert.Contains("[android] showToast(请先选择)", s[2]);
        // The left arrow slides the list to x = -300 and hides itself; the right arrow slides it
        // back to 0 and shows it again.
        Assert.Matches(@"ARFurnitureListView\(Clone\) panel depth=\d+ pos=\(-300,0,0\)", s[3]);
        Assert.DoesNotContain("SprLeftArrow", s[3]);
        Assert.Matches(@"ARFurnitureListView\(Clone\) panel depth=\d+ pos=\(0,0,0\)", s[4]);
        Assert.Contains("SprLeftArrow", s[4]);
        // After Game the furniture list is closed, Model_00002 is gone and only the hero remains.
        Assert.DoesNotContain("ARFurnitureListView", s[5]);
        Assert.DoesNotContain("Model_00002", s[5]);
        Assert.Contains("  Model_00003 pos=(0,0,0)", s[5]);
    }

    [Fact]
    public void GesturesSelectTurnScaleAndMoveModelsAndTwoFingerTapsHideTheViews()
    {
        // Two furniture models are placed, then each gesture runs in turn; the dumps expect the
        // changes on Model_00001 while Model_00002 keeps its placement at x = 2.5.
        string[] s = Run(Shop.Concat(new[] { "click ARFurnitureItemView(Clone) 1", "frames 3", "click ARFurnitureItemView(Clone) 2", "frames 3",
            "twodrag 1000 0", "tap 640 285", "pinch 2", "drag 640 285 40 10", "screen", "twist 30", "twotap 10 10", "screen", "twotap 10 10", "screen" }).ToArray());

        Assert.Contains("  Model_00001 pos=(0,-0.8,5) rot=(0,170,0) scale=(1.05,1.05,1.05)", s[1]);
        Assert.Contains("  Model_00002 pos=(2.5,-0.8,5) rot=(0,180,0) scale=(1,1,1)", s[1]);
        Assert.Contains("  Model_00001 pos=(0,-0.8,5) rot=(355.02,171.32,330.38)", s[2]);
        // The first two-finger tap hides the main and list views; the second one brings both back.
        Assert.DoesNotContain("ARMainView", s[2]);
        Assert.DoesNotContain("ARFurnitureListView", s[2]);
        Assert.Contains("ARMainView(Clone) panel", s[3]);
        Assert.Contains("ARFurnitureListView(Clone) panel", s[3]);
    }

    [Fact]
    public void MainViewToolsResetMuteFocusSwitchCameraAndHelp()
    {
        // The tool logs (focus, camera switches) land in s[0] because they print before the first
        // dump.
        string[] s = Run(Game.Concat(new[] { "pinch 2", "drag 640 300 40 0", "click SprReset", "click SprBGM", "click SprFocus", "click SwitchCamera", "click SwitchCamera",
            "click SprHelp", "screen", "click SprTop", "click SprBGM", "frames 2", "screen" }).ToArray());

        // SprReset must undo the earlier pinch and drag, so the hero is back at origin with scale
        // 1.
        Assert.Contains("  Model_00001 pos=(0,0,0) rot=(0,0,0) scale=(1,1,1)", s[1]);
        // Muting greys SprBGM to 0.5 and sets volume 0; a second click restores both.
        Assert.Contains("SprBGM sprite= fill=1 colour=(0.5,0.5,0.5,1)", s[1]);
        Assert.Contains("volume=0 ", s[1]);
        Assert.Contains("ARHelpView(Clone) panel", s[1]);
        Assert.Matches(@"\[vuforia\] SetFocusMode\(FOCUS_MODE_CONTINUOUSAUTO\)\n\[android\] showToast\(切换摄像头\)\n[^$]*Init\(CAMERA_FRONT\)[^$]*showToast\(切换摄像头\)[^$]*Init\(CAMERA_BACK\)", s[0]);
        Assert.Contains("SprBGM sprite= fill=1 colour=(1,1,1,1)", s[2]);
        Assert.Contains("volume=1 ", s[2]);
        Assert.DoesNotContain("ARHelpView", s[2]);
    }

    [Fact]
    public void VideoRecordsWithTheViewsHiddenAndSavesTheRecording()
    {
        // While recording the main view is hidden; s[2] also holds the save toast printed by the
        // second SprVideo click.
        string[] s = Run("click SprVideo", "screen", "twotap 10 10", "screen", "click SprVideo", "screen");

        Assert.DoesNotContain("ARMainView", s[1]);
        Assert.Contains("SprHongDian sprite=", s[2]);
        Assert.Contains("[android] showToast(成功保存视频)", s[2]);
        Assert.Contains("ARMainView(Clone) panel", s[3]);
        Assert.DoesNotContain("SprHongDian", s[3]);
        // Exactly one recording must exist in the data folder, named with fourteen digits.
        Assert.Matches(@"^\d{14}\.mp4$", Path.GetFileName(Directory.GetFiles(data, "*.mp4").Single()));
    }

    [Fact]
    public void PhotoIsSavedShownAndShared()
    {
        string[] s = Run("click SprTakePicture", "screen", "click SprShare", "click SprClose", "frames 2", "screen");
        // Single throws unless exactly one photo was written.
        string photo = Directory.GetFiles(Path.Combine(data, "MyScreenShot")).Single();

        Assert.Contains("[android] showToast(拍照保存成功)", s[0]);
        Assert.Contains("ARShareView(Clone) panel", s[1]);
        Assert.Contains("TexPhoto texture=1280x720", s[1]);
        // The first four bytes of the photo are compared with a fixed signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(photo).Take(4));
        Assert.Contains("[android] ShareImage(" + photo + ")", s[1]);
        Assert.DoesNotContain("ARShareView", s[2]);
    }

    [Fact]
    public void APhotoThatCanNotBeSavedIsNotToldAsSaved()
    {
        // Uses a local folder and Play.Run directly; a plain file named MyScreenShot takes the
        // place of the photo folder, so saving must fail.
        string data = Play.NewData();
        File.WriteAllText(Path.Combine(data, "MyScreenShot"), "");

        string output = Play.Run(data, server.Url, "frames 60", "click SprTakePicture", "click SprShare", "quit");

        Assert.Contains(">>>CaptureCamera Error:", output);
        Assert.DoesNotContain("拍照保存成功", output);
    }

    [Fact]
    public void TheCircleComesBackToTheFirstItemAndIdleWaitsFortySecondsAfterAPose()
    {
        // Three clicks on the first pose item must play pose02, pose01, pose02; the later dumps
        // expect no clip after 300 frames and special_idle after 1050 more.
        string[] s = Run(Game.Concat(new[] { "click SprPose", "click SprBg 1", "frames 130", "click SprBg 1", "frames 130", "click SprBg 1", "frames 300", "screen", "frames 1050", "screen" }).ToArray());

        Assert.Equal(new[] { "pose02", "pose01", "pose02" }, Regex.Matches(s[0], ">>>PlayAni (.*)").Select(m => m.Groups[1].Value));
        Assert.Contains("clip=-", s[1]);
        Assert.Contains(">>>PlayAni special_idle", s[1]);
        Assert.Contains("clip=special_idle", s[2]);
    }
}

/// <summary>
/// Engine-level test: the view is built by hand, with a hero whose Animation has only the given
/// clip names.
/// </summary>
[Collection("engine")]
public class ActionListTests
{
    [Fact]
    public void ATypeTheModelHasNoClipsForEmptiesTheList()
    {
        Scene.New();
        UIManager.Instance.Init(new GameObject("App"));
        GameObject hero = new GameObject("Model_00001");
        hero.AddComponent<UnityEngine.Animation>().clips = "pose01:4,action01:3";
        Singleton<EntityInfo>.Instance.ModelSelecting = hero;
        ARActionListView view = new ARActionListView(URLConst.AR_ACTION_LIST_VIEW);
        Transform list = CommonUtils.GetGameObjectByName("ActionList", view.UiObject).transform;

        // Switching from Action to Ani must clear the Action items rather than keep them when Ani
        // finds nothing.
        view.UpdateActionType(ActionTypeEnum.Action);
        int actionItems = list.childCount;
        view.UpdateActionType(ActionTypeEnum.Ani);

        Assert.Equal(2, actionItems);
        Assert.Equal(0, list.childCount);
    }
}
