/*
 * Checks the object pool, the resource loader and the scene manager singletons against Host's
 * frame stepping. The constructor resets Host, then registers one prefab carrying DelayPush under
 * "Effects/Effect" and two scenes that each create one named object. Loads finish on Host.Step or
 * Host.Run, so assertions made before a step check that nothing has arrived yet. The assembly
 * attribute runs the tests one at a time, since they all share Host and the singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs 28-30: the pool, the resource loader and the scene manager, through the stand-in's frames.</summary>
public class LibraryTests
{
    /// <summary>
    /// Kept so tests can prove that a loaded object is a new instance and not the registered asset
    /// itself.
    /// </summary>
    private readonly GameObject prefab;

    public LibraryTests()
    {
        // Reset runs first, so assets, scenes and objects from an earlier test do not carry over.
        Host.Reset();
        prefab = Host.Asset(() =>
        {
            GameObject obj = new GameObject("Effect");
            obj.AddComponent<DelayPush>();
            return obj;
        });
        Host.AddAsset("Effects/Effect", prefab);
        Host.AddScene("A", () => new GameObject("a"));
        Host.AddScene("B", () => new GameObject("b"));
    }

    [Fact]
    public void PoolLoadsWhenEmptyReusesWhatIsPushedAndDelayPushReturnsAfterOneSecond()
    {
        GameObject first = null, second = null, reused = null;
        // Two requests on an empty pool must each yield a distinct instance, and both arrive only
        // after a step.
        PoolMrg.GetInstance().GetObj("Effects/Effect", obj => first = obj);
        PoolMrg.GetInstance().GetObj("Effects/Effect", obj => second = obj);
        Host.Step();
        Assert.NotNull(first);
        Assert.NotSame(first, second);
        Assert.NotSame(prefab, first);
        // The instance is renamed to its load path, which is also its key in poolDic.
        Assert.Equal("Effects/Effect", first.name);

        // DelayPush returns the object after one second: at 0.9 s it is still active, and at 1.1 s
        // it is hidden and both instances sit in the pool list.
        Host.Run(0.9f);
        Assert.True(first.activeSelf);
        Host.Run(0.2f);
        Assert.False(first.activeSelf);
        Assert.Equal(2, PoolMrg.GetInstance().poolDic["Effects/Effect"].poolList.Count);

        // With the pool not empty, the pushed object comes back within the call itself, active
        // again and with no parent.
        PoolMrg.GetInstance().GetObj("Effects/Effect", obj => reused = obj);
        Assert.Same(first, reused);
        Assert.True(reused.activeSelf);
        Assert.Null(reused.transform.parent);
    }

    [Fact]
    public void ResMgrLoadInstantiatesAPrefabAndGivesAnyOtherAssetAsItIs()
    {
        AudioClip clip = new AudioClip { name = "clip" };
        Host.AddAsset("Sound/clip", clip);
        // A GameObject load gives a new instance that Host tracks, while the clip comes back as
        // the very same asset.
        GameObject instance = ResMgr.GetInstance().Load<GameObject>("Effects/Effect");
        Assert.NotSame(prefab, instance);
        Assert.Contains(instance, Host.Objects);
        Assert.Same(clip, ResMgr.GetInstance().Load<AudioClip>("Sound/clip"));
    }

    [Fact]
    public void ResMgrLoadAsyncCallsBackOnALaterFrameWithANewInstance()
    {
        GameObject loaded = null;
        ResMgr.GetInstance().LoadAsync<GameObject>("Effects/Effect", obj => loaded = obj);
        Assert.Null(loaded);
        Host.Step();
        Assert.NotNull(loaded);
        Assert.NotSame(prefab, loaded);
        Assert.Contains(loaded, Host.Objects);
    }

    [Fact]
    public void ScenesMgrLoadSceneSwitchesOnTheNextFrameAndCallsBack()
    {
        // Scene A is loaded and a frame stepped, so the test starts from a known active scene.
        SceneManager.LoadScene("A");
        Host.Step();
        bool called = false;
        // The callback runs at once while A is still active; the switch to B, and the removal of
        // A's object, happen on the next step.
        ScenesMgr.GetInstance().LoadScene("B", () => called = true);
        Assert.True(called);
        Assert.Equal("A", SceneManager.GetActiveScene().name);
        Host.Step();
        Assert.Equal("B", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(Host.Objects, obj => obj.name == "a");
    }

    [Fact]
    public void ScenesMgrLoadSceneAsynPublishesProgressAndCallsBackAfterTheLoad()
    {
        List<float> progress = new List<float>();
        EventCenter.GetInstance().AddEventListener("进度条更新", value => progress.Add((float)value));
        string sceneAtCallback = null;
        ScenesMgr.GetInstance().LoadSceneAsyn("B", () => sceneAtCallback = SceneManager.GetActiveScene().name);
        Assert.Null(sceneAtCallback);
        Host.Run(0.1f);
        Assert.Equal("B", sceneAtCallback);
        // Progress is published as 0 and then 0.5, and by the time the callback runs, B is already
        // active.
        Assert.Equal(new[] { 0f, 0.5f }, progress);
    }
}
