/*
 * Checks tool views and engine services without the player, driving each by published events,
 * clicks or frames and reading the captured log. One test opens the test, photo and clip-button
 * views, shares and closes the photo and plays a clip from a button. Others check the Android
 * bridge's log, the viewport's camera rect, the W-key scene load and per-frame module updates.
 * CountingModule only counts its Update calls.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

class CountingModule : BaseModule
{
    public int Updates;

    public override void Update() { Updates++; }
}

[Collection("engine")]
public class ToolsTests
{
    /// <summary>
    /// Finds a descendant of root by name, inactive ones included.
    /// </summary>
    static GameObject Child(GameObject root, string name) { return CommonUtils.GetGameObjectByName(name, root); }

    [Fact]
    public void TestScreensShowPhotoShareItAndPlayClipsFromButtons()
    {
        // Scene.New returns the data folder; the screenshot is read from it later.
        string data = Scene.New();
        UIManager.Instance.Init(new GameObject("App"));
        ModuleController.Instance.Start();
        GameObject root = new GameObject("ModelRoot");
        root.AddComponent<AniControl>();
        Singleton<EntityInfo>.Instance.ModelRootObject = root;
        GameObject hero = new GameObject("Model_00001");
        hero.AddComponent<UnityEngine.Animation>().clips = "pose01:4,action01:3";
        Singleton<EntityInfo>.Instance.ModelSelecting = hero;

        UITexture photo = null;
        string output = Scene.Output(() =>
        {
            GamePublisher.Publish(EventConst.TEST_VIEW_SHOW, this);
            GamePublisher.Publish(EventConst.PHOTO_VIEW_SHOW, this);
            photo = GameObject.Find("TexPhoto").GetComponent<UITexture>();
            Engine.Click(GameObject.Find("BtnShare2"));
            Engine.Click(GameObject.Find("BtnClose"));
            // Four clip names of different kinds; the buttons dongzuo1 to dongzuo4 must carry
            // labels in the same order.
            GamePublisher.Publish(EventConst.ANI_BUTTON_LIST_VIEW_SHOW, this, new List<string> { "ani_dance30", "action01", "pose01", "special_idle" });
        });
        // References are taken before the views close, so later checks can compare them with null,
        // which UnityEngine's == reports for destroyed objects.
        GameObject photoView = GameObject.Find("PhotoView(Clone)"), list = GameObject.Find("AniButtonListView(Clone)");
        string file = Directory.GetFiles(Path.Combine(data, "MyScreenShot"))[0];
        Scene.Frames(1);
        string[] labels = { "舞步1", "动作1", "Pose1", "更多1" };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(labels[i], Child(list, "dongzuo" + (i + 1)).GetComponentInChildren<UILabel>().text);
        }
        // The second button belongs to action01, so its BtnPlay must log PlayAni action01.
        output += Scene.Output(() => Engine.Click(Child(Child(list, "dongzuo2"), "BtnPlay")));
        GamePublisher.Publish(EventConst.ANI_BUTTON_LIST_VIEW_EXIT, this);
        Scene.Frames(1);

        Assert.True(GameObject.Find("TestView(Clone)").activeInHierarchy);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file)[0..4]);
        // The photo is shown at 960x540 while its texture keeps the full 1280x720 capture.
        Assert.Equal(new[] { 960, 540, 1280, 720 }, new[] { photo.width, photo.height, photo.mainTexture.width, photo.mainTexture.height });
        Assert.Contains("[android] ShareImage(" + file + ")", output);
        // BtnClose must destroy the photo view and release its texture.
        Assert.True(photoView == null);
        Assert.True(photo.mainTexture == null);
        Assert.Contains(">>>PlayAni action01", output);
        Assert.True(list == null);
    }

    [Fact]
    public void AndroidBridgeHandsTextsToTheActivityAndSkipsEmptyOnes()
    {
        AndroidManager android = Singleton<AndroidManager>.Instance;

        string output = Scene.Output(() =>
        {
            android.showToast("hi");
            android.ShareText("text");
            android.ShareImage("/a.png");
            android.showToast("");
            android.ShareText(null);
            android.ShareImage("");
            android.Exit();
        });

        // Empty and null values log a null message instead of reaching the activity; ShareText
        // reaches it as onPress.
        Assert.Equal("[android] showToast(hi)\n[android] onPress(text)\n[android] ShareImage(/a.png)\n>>>showToast Value Null!\n>>>ShareText Value Null!\n>>>ShareImage Value Null!\n退出游戏界面，返回安卓界面！\n[android] exitUnitPager()\n", output);
    }

    [Fact]
    public void ViewportSpansTheCornersOnScreen()
    {
        Scene.New();
        GameObject camera = new GameObject("Viewport Camera");
        Camera cam = camera.AddComponent<Camera>();
        UIViewport viewport = camera.AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("TopLeft").transform;
        viewport.topLeft.position = new Vector3(-2f, 3f, 0f);
        viewport.bottomRight = new GameObject("BottomRight").transform;
        viewport.bottomRight.position = new Vector3(2f, -1f, 0f);
        // Corners at (-2,3) and (2,-1) with fullSize 2; the expected orthographicSize equals
        // fullSize times the rect height, 2 × 0.34641 = 0.69282.
        viewport.fullSize = 2f;

        Scene.Frames(1);

        Assert.Equal(0.40257f, cam.rect.x, 4);
        Assert.Equal(0.32679f, cam.rect.y, 4);
        Assert.Equal(0.19486f, cam.rect.width, 4);
        Assert.Equal(0.34641f, cam.rect.height, 4);
        Assert.Equal(0.69282f, cam.orthographicSize, 4);
    }

    [Fact]
    public void HoldingWLoadsTheMainScene()
    {
        Scene.New();
        new GameObject("Updater").AddComponent<UpdateResource>();

        // Two frames without a key must print nothing; one frame with W held must load Main once.
        string idle = Scene.Output(() => Scene.Frames(2));
        string held = Scene.Output(() =>
        {
            Engine.keys.Add(KeyCode.W);
            Scene.Frames(1);
        });

        Assert.Equal("", idle);
        Assert.Equal("[scene] LoadSceneAsync(Main)\n", held);
    }

    [Fact]
    public void ModuleManagerUpdatesEachKeptModuleEveryFrame()
    {
        Scene.New();
        // The App object with a GlobalTimer is created before any module is loaded.
        new GameObject("App").AddComponent<GlobalTimer>();
        // Loading the same type twice must give two separate instances.
        CountingModule kept = (CountingModule)ModuleManager.Instance.LoadModule(typeof(CountingModule));
        CountingModule dropped = (CountingModule)ModuleManager.Instance.LoadModule(typeof(CountingModule));

        Scene.Frames(2);
        ModuleManager.Instance.RemoveModule(dropped);
        Scene.Frames(3);

        Assert.Contains(kept, ModuleManager.Instance.Modules);
        Assert.DoesNotContain(dropped, ModuleManager.Instance.Modules);
        // kept runs 2 + 3 = 5 updates; dropped gets only the first 2 because it is removed between
        // the batches.
        Assert.Equal(5, kept.Updates);
        Assert.Equal(2, dropped.Updates);
    }
}
