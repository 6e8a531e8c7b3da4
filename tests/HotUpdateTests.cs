/*
 * Two groups of tests. HotUpdateTests run the player as a process against the resource server and
 * check the update on start: a progress view, a toast, the saved bundles and the local
 * BundleVersion.xml. AssetLoadingTests run in process against RedyResLoad and ResPathMgr and check
 * assets of each type, the pool, failure after retries and path forming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("player")]
public class HotUpdateTests
{
    readonly ResourceServer server;

    public HotUpdateTests(ResourceServer server) { this.server = server; }

    [Fact]
    public void FirstStartDownloadsEachBundleThenLoadsTheModelRoot()
    {
        string data = Play.NewData();

        // After 10 frames the update is still on screen; 60 more let it finish. screens[0] is the
        // text before the first dump.
        string output = Play.Run(data, server.Url, "frames 10", "screen", "frames 60", "screen", "quit");
        string[] screens = output.Split("--- screen");

        // The progress panel's next lines are its sprite at fill 1 and a label counting done
        // bundles out of 36.
        Assert.Matches(@"ResourceUpdateView\(Clone\) panel[^\n]*\n[^\n]*SprProgress sprite= fill=1[^\n]*\n[^\n]*LbStat label=\d+/36", screens[1]);
        Assert.Contains("[android] showToast(成功更新最新资源)", output);
        Assert.DoesNotContain("ResourceUpdateView", screens[2]);
        Assert.Contains("model root: ModelRoot(Clone)", screens[2]);
        string local = File.ReadAllText(Path.Combine(data, "bundles", "BundleVersion.xml"));
        // The server's version file has 36 path and md5 pairs; each must appear word for word in
        // the local copy, and its file must exist under bundles.
        MatchCollection nodes = Regex.Matches(File.ReadAllText(Play.Repo("stubs/resource-server/android/BundleVersion.xml")), "path=\"([^\"]+)\" md5=\"([^\"]+)\"");
        Assert.Equal(36, nodes.Count);
        foreach (Match node in nodes)
        {
            Assert.Contains(node.Value, local);
            // Each path starts with "/", so it can be appended to the folder directly.
            Assert.True(File.Exists(data + "/bundles" + node.Groups[1].Value));
        }
    }

    [Fact]
    public void NextStartsDownloadOnlyWhatDiffersFromTheServer()
    {
        string data = Play.NewData();
        // The first run downloads everything.
        Play.Run(data, server.Url, "frames 60", "quit");

        string second = Play.Run(data, server.Url, "frames 10", "screen", "quit");
        string version = Path.Combine(data, "bundles", "BundleVersion.xml");
        // The local md5 of hero_meinv_001 becomes "0", so only that bundle differs from the server
        // on the third run.
        File.WriteAllText(version, Regex.Replace(File.ReadAllText(version), "(hero_meinv_001\" md5=\")[0-9a-f]+", "${1}0"));
        string third = Play.Run(data, server.Url, "frames 10", "quit");

        // With nothing different, the second run saves nothing and shows no update view.
        Assert.DoesNotContain("保存到本地", second);
        Assert.DoesNotContain("ResourceUpdateView", second);
        Assert.Contains("model root: ModelRoot(Clone)", second);
        Assert.Single(Regex.Matches(third, ">>>保存到本地:(.*)"));
        Assert.Contains(">>>保存到本地:" + server.Url + "/android/game_demo_1001/characters/prefab/hero_meinv_001", third);
        // After the download, the server's md5 is written back into the local version file.
        Assert.Contains("hero_meinv_001\" md5=\"43d810f392a426510f5c34ff851fd092\"", File.ReadAllText(version));
    }

    [Fact]
    public void AFailedDownloadIsToldAsAFailureAndTriedAgainNextStart()
    {
        // A copy of the served tree with one bundle deleted, so the broken server answers that
        // request with an error.
        string served = Play.Repo("stubs/resource-server"), root = Play.NewData(), data = Play.NewData();
        foreach (string file in Directory.GetFiles(served, "*", SearchOption.AllDirectories))
        {
            string copy = root + file.Substring(served.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.Delete(root + "/android/game_demo_1001/characters/prefab/hero_meinv_001");

        string first;
        using (ResourceServer broken = new ResourceServer(root))
        {
            first = Play.Run(data, broken.Url, "frames 60", "screen", "quit");
        }
        string second = Play.Run(data, server.Url, "frames 10", "quit");

        Assert.Contains("[android] showToast(更新资源失败)", first);
        Assert.DoesNotContain("成功更新最新资源", first);
        // After the failure the update view is gone from the screen.
        Assert.DoesNotContain("ResourceUpdateView", first.Split("--- screen")[1]);
        // The next start against the full server downloads exactly the missing bundle.
        Assert.Equal(new[] { server.Url + "/android/game_demo_1001/characters/prefab/hero_meinv_001" }, Regex.Matches(second, ">>>保存到本地:(.*)").Select(m => m.Groups[1].Value));
    }

    // a folder where the bundle's file goes, or a file where its folder goes: the bundle can't be kept
    [Theory]
    [InlineData("/bundles/game_demo_1001/characters/prefab/hero_meinv_001", true)]
    [InlineData("/bundles/game_demo_1001/characters/prefab", false)]
    public void ABundleThatCanNotBeKeptIsToldAsAFailureAndNotRecorded(string blocked, bool folder)
    {
        string data = Play.NewData();
        // Puts a folder at the bundle's file path, or a file at its folder path, before the player
        // runs.
        Directory.CreateDirectory(Path.GetDirectoryName(data + blocked));
        if (folder)
        {
            Directory.CreateDirectory(data + blocked);
        }
        else
        {
            File.WriteAllText(data + blocked, "");
        }

        string output = Play.Run(data, server.Url, "frames 60", "quit");

        Assert.Contains("[android] showToast(更新资源失败)", output);
        // The failed bundle is left out of the local version file.
        Assert.DoesNotContain("hero_meinv_001\"", File.ReadAllText(Path.Combine(data, "bundles", "BundleVersion.xml")));
    }
}

[Collection("engine")]
public class AssetLoadingTests
{
    [Fact]
    public void RequestsHandTheAssetOfEachTypeAndLaterOnesComeFromThePool()
    {
        string data = Scene.New();
        new GameObject("App").AddComponent<RedyResLoad>();
        string bundle = Path.Combine(data, "kit");
        // The bundle file lists one asset a line: a name, its type and its properties.
        File.WriteAllText(bundle, "Box: BoxCollider\nlogo: Texture2D(width=4;height=2)\nbeep: AudioClip(length=1)\nnotes: TextAsset(text=hello)\n");
        string url = "file://" + bundle;
        List<object> got = new List<object>();
        Action failed = () => got.Add("failed");

        SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject(url, "Box", (GameObject go) => got.Add(go.name), failed);
        Scene.Frames(3);
        // The bundle is deleted after the first load, so the later requests can succeed only from
        // the pool.
        File.Delete(bundle);
        SingletonMonoRes<RedyResLoad>.Instance.ReqTexture(url, "logo", (Texture t) => got.Add(t.width + "x" + t.height), failed);
        Scene.Frames(3);
        SingletonMonoRes<RedyResLoad>.Instance.ReqAudio(url, "beep", (AudioClip clip) => got.Add(clip.name), failed);
        Scene.Frames(3);
        SingletonMonoRes<RedyResLoad>.Instance.ReqText(url, "notes", (string text) => got.Add(text), failed);
        Scene.Frames(3);
        SingletonMonoRes<RedyResLoad>.Instance.ReqScene(url, "kit", (string scene) => got.Add("scene " + scene), failed);
        // No frames run before the assert, so the scene and this request are answered at once; the
        // last one passes no failure callback.
        SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject(url, "Box", (GameObject go) => got.Add("again " + go.name));

        Assert.Equal(new object[] { "Box", "4x2", "beep", "hello", "scene kit", "again Box" }, got);
    }

    [Fact]
    public void AnUnreadableBundleFailsOnceAfterFiveTries()
    {
        string data = Scene.New();
        new GameObject("App").AddComponent<RedyResLoad>();
        int failures = 0, loaded = 0;

        // The file does not exist: no failure after 4 frames, exactly one after 14, and nothing
        // loaded.
        SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject("file://" + data + "/missing", "Missing", (GameObject go) => loaded++, () => failures++);
        Scene.Frames(4);
        int afterFour = failures;
        Scene.Frames(10);

        Assert.Equal(0, afterFour);
        Assert.Equal(1, failures);
        Assert.Equal(0, loaded);
    }

    [Fact]
    public void PathsAreLowerCaseUnderTheUpgradeFolderAndTheServerSetting()
    {
        string data = Scene.New();
        // The server setting is read when ResPathMgr is built, then cleared so it does not reach
        // other tests.
        Environment.SetEnvironmentVariable("SERVER_BASE_URL", "http://127.0.0.1:9/Res");
        ResPathMgr paths = new ResPathMgr();
        Environment.SetEnvironmentVariable("SERVER_BASE_URL", null);

        // Names and the server path come out in lower case: Hero_MeiNv_001 becomes hero_meinv_001,
        // and /Res/Android/A/B under the server maps to bundles/a/b in the data folder.
        Assert.Equal("file:///" + data + "/bundles/game_demo_1001/characters/prefab/hero_meinv_001", paths.GetResPathAuto(ResourceSceneType.Game_Demo_1001_Character, "Hero_MeiNv_001"));
        Assert.Equal("http://127.0.0.1:9/res/android/common_resource/model/prefab/modelroot", paths.GetServerPath(string.Empty, "/Common_Resource/model/prefab/ModelRoot"));
        Assert.Equal(data + "/bundles/a/b", paths.ConvertServerToUpgrade("http://127.0.0.1:9/Res/Android/A/B"));
    }
}
