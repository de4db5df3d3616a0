/*
 * Checks the three ways the game gets assets. The resources loader and the bundle loader read
 * synchronously and keep each object by path until it is unloaded. The async bundle loader queues
 * loads and answers each one through a callback. LoadAll fills the shared AssetsManage table from
 * every .asset file under StreamingAssets. Each test starts with EngineHost.Reset so objects and
 * time from an earlier test do not carry over, and it steps frames because async and remote loads
 * only move on frames. Remote cases run against a local HttpPeer, and
 * Application.internetReachability picks the branch.
 */
using System.Collections.Generic;
using System.IO;
using AssetComm;
using UnityEngine;
using Xunit;

public class AssetLoadingTests
{
    /// <summary>
    /// The base path for the bundle loaders; the LoadAll test strips it and the separator after it
    /// to get the keys AssetsManage uses.
    /// </summary>
    static string Streaming { get { return Application.dataPath + "/StreamingAssets"; } }

    [Fact]
    public void SyncLoadersReadResourcesAndBundlesAndAMissingBundleGivesNull()
    {
        EngineHost.Reset();
        IAssetSyncLoader resources = AsLoader.GetLoader();
        // The path is given with .txt here, and the same object comes back when asked without it,
        // so both forms reach one cache entry.
        TextAsset config = (TextAsset)resources.LoadAssetSync("Configs/chip_pos.txt");
        Assert.Contains("chip_value_1=100", config.text);
        Assert.Same(config, resources.LoadAssetSync("Configs/chip_pos"));
        resources.UnloadAsset("Configs/chip_pos.txt");
        // A fresh object after UnloadAsset shows the unload dropped the cached one.
        Assert.NotSame(config, resources.LoadAssetSync("Configs/chip_pos"));

        AssetBundleSyncLoader bundles = new GameObject("bundles").AddComponent<AssetBundleSyncLoader>();
        bundles.SetBasePath(Streaming);
        GameObject chip = (GameObject)bundles.LoadAssetSync("Models/Game/chip");
        Assert.Equal("chip", chip.name);
        Assert.NotNull(chip.GetComponent<Chip>());
        Assert.Same(chip, bundles.LoadAssetSync("Models/Game/chip"));
        bundles.UnloadAsset("Models/Game/chip");
        Assert.NotSame(chip, bundles.LoadAssetSync("Models/Game/chip"));
        // The path may also carry .asset; the pochan clip is expected to last 2 seconds.
        Assert.Equal(2f, ((AudioClip)bundles.LoadAssetSync("Sounds/Effect/pochan.asset")).length);
        // A bundle that does not exist gives null rather than throwing.
        Assert.Null(bundles.LoadAssetSync("Models/Game/none"));
        // LoadByteSync resolves against the base path, so ../Resources reaches a file outside
        // StreamingAssets, and its bytes must match the raw file.
        Assert.Equal(File.ReadAllBytes(Streaming + "/../Resources/Configs/url.txt"), bundles.LoadByteSync("../Resources/Configs/url.txt"));

        //a text bundle's bytes under the base path, kept for the next call
        string dir = Path.Combine(Path.GetTempPath(), "NiuNiuBundles" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The file is written as notes.asset but requested as notes. Its first line names the
        // asset type, and only the text after it, hello, comes back as bytes.
        File.WriteAllText(Path.Combine(dir, "notes.asset"), "TextAsset\nhello");
        AssetBundleSyncLoader texts = new GameObject("texts").AddComponent<AssetBundleSyncLoader>();
        texts.SetBasePath(dir);
        byte[] notes = texts.LoadByteSync("notes");
        Assert.Equal("hello", System.Text.Encoding.UTF8.GetString(notes));
        Assert.Same(notes, texts.LoadByteSync("notes"));
    }

    [Fact]
    public void TheAsyncLoaderCallsBackForEachLoadRemoteOnesOnlyOnWifiAndAMissingOneComesBackEmpty()
    {
        EngineHost.Reset();
        AssetBundleAsyncLoader loader = new GameObject("async").AddComponent<AssetBundleAsyncLoader>();
        loader.SetBasePath(Streaming);
        // With one load at a time the three requests run in turn, which is why only one callback
        // has landed when the first one arrives.
        loader.SetConcurrentCount(1);
        Dictionary<string, Object> got = new Dictionary<string, Object>();
        // Stores the object per path, null included, so a missing bundle still leaves an entry.
        LoadCallBack keep = delegate(string path, AssetContent content) { got[path] = content.GetObject(); return true; };
        loader.LoadAsync("Sounds/Effect/chips", keep);
        loader.LoadAsync("Models/UI/selectChip", keep);
        loader.LoadAsync("Models/UI/none", keep);
        // Stops at the first callback, giving up after 50 frames of 0.1 seconds.
        for (int i = 0; i < 50 && got.Count == 0; i++) EngineHost.Step(0.1f);
        Assert.Single(got);
        EngineHost.Run(1f, 0.1f);
        Assert.Equal(0.4f, ((AudioClip)got["Sounds/Effect/chips"]).length);
        Assert.NotNull(((GameObject)got["Models/UI/selectChip"]).GetComponent<SelectChips>());
        // The missing bundle still calls back, with a null object.
        Assert.Null(got["Models/UI/none"]);

        using (HttpPeer peer = new HttpPeer((line, body) => HttpPeer.Ok("Texture\n")))
        {
            //remote paths are whole URLs: this loader has no base path
            loader = new GameObject("remote").AddComponent<AssetBundleAsyncLoader>();
            // On carrier data the remote load is not fetched: the callback gets null and the peer
            // sees no request.
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            loader.LoadAsync(peer.Url + "/remote/tex.asset", keep);
            EngineHost.Run(0.5f, 0.1f);
            Assert.Null(got[peer.Url + "/remote/tex.asset"]);
            Assert.Empty(peer.requestLines);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loader.LoadAsync(peer.Url + "/remote/tex.asset", keep);
            // The download runs off the frame loop, so each step sleeps 10 ms to give it time; 200
            // steps at most.
            for (int i = 0; i < 200 && got[peer.Url + "/remote/tex.asset"] == null; i++)
            {
                EngineHost.Step(0.1f);
                System.Threading.Thread.Sleep(10);
            }
            Assert.IsAssignableFrom<Texture>(got[peer.Url + "/remote/tex.asset"]);
            // The loader adds a weirdVersion query parameter to the requested URL.
            Assert.StartsWith("GET /remote/tex.asset?weirdVersion=", peer.requestLines[0]);

            //a failed download comes back with no data
            bool back = false;
            byte[] data = null;
            // The port comes from TcpPeer.ClosedPort, and the callback is still expected, with
            // null bytes.
            loader.LoadAsync("http://127.0.0.1:" + TcpPeer.ClosedPort() + "/remote/none.asset", delegate(string path, AssetContent content) { back = true; data = content.GetBytes(); return true; });
            for (int i = 0; i < 200 && !back; i++)
            {
                EngineHost.Step(0.1f);
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(back);
            Assert.Null(data);
        }
    }

    [Fact]
    public void LoadAllLoadsEveryBundleUnderStreamingAssetsAndALaterLoadGivesTheSameObject()
    {
        EngineHost.Reset();
        PlatformAPIWrapper.CommandLine = null;
        PlayerHost.RegisterScenes();
        EngineHost.LoadScene("Game");
        // LoadAll runs only after the Game scene is loaded.
        StreamingAssets.GetInstance().LoadAll();
        foreach (string file in Directory.GetFiles(Streaming, "*.asset", SearchOption.AllDirectories))
        {
            // The keys are paths relative to StreamingAssets with forward slashes, so
            // Streaming/Sounds/Effect/x.asset becomes Sounds/Effect/x.asset. The file name is the
            // failure message.
            Assert.True(AssetsManage.ContainsKey(file.Substring(Streaming.Length + 1).Replace('\\', '/')), file);
        }
        Object clip = AssetsManage.GetAssets("Sounds/Effect/women_Cardtype_-1.asset");
        // A later Load returns the very object LoadAll stored, not a second copy.
        Assert.Same(clip, StreamingAssets.GetInstance().Load("Sounds/Effect/women_Cardtype_-1.asset"));
    }
}
