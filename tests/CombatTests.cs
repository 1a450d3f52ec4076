/*
 * xUnit tests drive the scene through helpers of the Sea base class: Do is handed scripted steps
 * such as right clicks, waits, button clicks and method calls, Host.Step advances one frame, and
 * the asserts read positions, active states, Host.LastSound and values on P, H and G. Several
 * tests pick objects with All and pass them to Only before acting, and set fields by name with
 * Build.Set. MobileTests passes "mobile" to the base constructor and reaches the harpoon through
 * GamePanel calls and the joystick through "joy" steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 14-18: the harpoon, the sharks, the tuna on board and the camera.</summary>
public class CombatTests : Sea
{
    [Fact]
    public void TheHarpoonFliesToThePointHalfASecondLaterCostsHungerAndComesBack()
    {
        Only();
        Transform harpoon = Active("Harpoon").transform;
        Do("mouse right 3 -1", "wait 0.3");
        // Comparing a tuple checks hunger and the throw sound in one assert and shows both values
        // when it fails.
        Assert.Equal((95f, "投掷渔叉"), (P.CurrentHungerValue, Host.LastSound));
        Assert.Null(Active("harpoonImage"));
        // The nearest approach over 50 frames is kept, because the harpoon only passes through the
        // point on its way out and back, so no single frame can be picked in advance.
        float closest = float.MaxValue;
        for (int frame = 0; frame < 50; frame++)
        {
            Host.Step();
            closest = System.Math.Min(closest, Vector3.Distance(harpoon.position, new Vector3(3, -1, 0)));
        }
        Assert.True(closest < 0.01f);
        Do("wait 1");
        Assert.Null(Active("harpoonImage"));
        // Vector3 equality allows only a squared distance below about 1e-10, so the harpoon must
        // be back at HarpoonStart itself, not merely near it.
        Assert.Equal(Active("HarpoonStart").transform.position, harpoon.position);
    }

    [Fact]
    public void ASharkAttacksTheBoatWithABiteAndSharksAndUnhookedFishVanishOnTheIsland()
    {
        GameObject shark = All("Shark")[0], fish = All("SmallFish")[0];
        Only(shark, fish);
        Build.Set(shark.GetComponent<SharkController>(), "actionType", SharkActionType.Attack_Boat);
        shark.transform.position = new Vector3(3, 0, 0);
        Do("wait 0.8");
        // Several bite clones can exist; at least one must be active and tagged SharkZ.
        Assert.Contains(All("SharkBite(Clone)"), bite => bite.activeSelf && bite.tag == "SharkZ");
        Assert.Equal("鲨鱼吃", Host.LastSound);

        // One 0.04 s wait after setting the flag is all the shark and the unhooked fish get before
        // both must be inactive.
        G.isInIsland = true;
        Do("wait 0.04");
        Assert.False(shark.activeSelf);
        Assert.False(fish.activeSelf);
    }

    [Fact]
    public void ASharkSetOnTheHookedFishCatchesUpAndBitesItOnTheHook()
    {
        GameObject shark = All("Shark")[0], fish = All("SmallFish")[0];
        Only(shark, fish);
        Hook(fish, "1");
        Build.Set(shark.GetComponent<SharkController>(), "actionType", SharkActionType.Attack_Fish);
        shark.transform.position = new Vector3(2, -4, 0);
        Do("wait 0.6");
        Assert.Contains(All("SharkBite(Clone)"), bite => bite.activeSelf);
        Assert.False(fish.activeSelf);
        // After the fish is taken the hook must still lie more than one unit below P.
        Assert.True(H.transform.position.y < P.transform.position.y - 1);
        Do("wait 1");
        Assert.Equal(0, P.getFishWight);
    }

    [Fact]
    public void ASharkBiteTakesASmallFishAtOnceAndABigFishAfterTwoBitesTwoSecondsApart()
    {
        GameObject small = All("SmallFish")[0], big = All("BigFish")[0];
        Only(small, big);
        Bite(small);
        Assert.False(small.activeSelf);

        Do("wait 1.2");
        // Releases reach the big fish at about 0, 1.04 and 2.18 s: it must survive the one at 1.04
        // s and be gone after the one at 2.18 s, while a single release took the small fish.
        Bite(big);
        Assert.Contains(All("Blood(Clone)"), blood => blood.activeSelf);
        Do("wait 1");
        Bite(big);
        Assert.True(big.activeSelf);
        Do("wait 1.1");
        Bite(big);
        Assert.False(big.activeSelf);
    }

    private static void Bite(GameObject fish)
    {
        ObjectPoolManager.Release(Prefabs.Bite, fish.transform.position);
        // Each release gets 0.04 s of play, so the asserts after Bite see what the bite has done.
        Do("wait 0.04");
    }

    [Fact]
    public void SharksBleedOnEachHarpoonHitSinkAfterTheirCountAndAThrowCostsWillpowerAndHungerOnce()
    {
        GameObject shark = All("Shark")[0];
        Only(shark);
        Transform harpoon = Find<HarpoonController>().transform;
        // The second click comes 0.2 s after the first; hunger still at 95 shows it cost nothing
        // more.
        Do("mouse right 3 -1", "wait 0.2", "mouse right 3 -1", "wait 0.5");
        Assert.Equal(95f, P.CurrentHungerValue);
        for (int hit = 1; hit <= 2; hit++)
        {
            shark.transform.position = harpoon.position;
            Do("wait 0.02");
            Assert.Equal("鲨鱼被击中", Host.LastSound);
            // Clearing the sound makes the second pass prove its own hit sound rather than the
            // first one's.
            Host.LastSound = null;
            shark.transform.position = new Vector3(-12, -5, 0);
            Do("wait 0.02");
        }
        // Two hits from one throw leave 90 and the hit after the next throw gives 80, so willpower
        // is expected to fall 10 per throw, not per hit.
        Assert.Equal(90f, P.CurrentWillPowerValue);
        Assert.Contains(All("Blood(Clone)"), blood => blood.activeSelf);
        Assert.Null(Active("dead"));

        Do("wait 2", "mouse right 3 -1", "wait 0.7");
        shark.transform.position = harpoon.position;
        Do("wait 0.04");
        Assert.Equal(80f, P.CurrentWillPowerValue);
        Assert.NotNull(Active("dead"));
        Do("wait 2");
        Assert.False(shark.activeSelf);
    }

    [Fact]
    public void TheTunaOnBoardShowsWhatSharkBitesLeaveAndTurnsForHome()
    {
        GameObject shark = All("Shark")[0], tuna = Active("TunaOnBoard");
        Only(shark);
        G.getTuna = true;
        Do("wait 0.1");
        Assert.NotNull(Active("tuna_100"));
        // Each row sets a weight, lets the shark touch the tuna once and expects 20 less with only
        // that sprite active; 760, for one, drops to 740 and must show tuna_75.
        foreach ((int weight, string sprite) in new[] { (760, "tuna_75"), (510, "tuna_50"), (260, "tuna_25"), (20, "tuna_0") })
        {
            P.TunaWight = weight;
            shark.transform.position = tuna.transform.position;
            Do("wait 0.04");
            shark.transform.position = new Vector3(13, -5, 0);
            Do("wait 0.04");
            Assert.Equal(weight - 20, P.TunaWight);
            // Filtering the five names to the active ones and comparing with a one-item array
            // demands exactly one sprite shown.
            Assert.Equal(new[] { sprite }, new[] { "tuna_100", "tuna_75", "tuna_50", "tuna_25", "tuna_0" }.Where(name => Active(name) != null));
        }

        G.isDeaprture = false;
        Do("wait 0.04");
        Assert.Equal(-1, tuna.transform.localScale.x);
        Assert.NotNull(Active("goHomeMusic"));
    }

    [Fact]
    public void TheCameraFollowsTheWeatherRisesWhenLandedAndFollowsTheBoatInRain()
    {
        Transform camera = Camera.main.transform;
        Assert.NotNull(Active("whiteCloud"));
        Assert.Null(Active("darkCloud"));

        G.isSunnyDay = false;
        Do("wait 2");
        Assert.NotNull(Active("darkCloud"));
        Assert.NotNull(Active("rainVFX"));
        Assert.True(Vector3.Distance(camera.position, new Vector3(0, 1, 0)) < 0.01f);

        G.isLandIsland = true;
        Do("wait 3.1");
        // After 3.1 s on land the camera must stand at (0, 7, 0), within Vector3's equality
        // tolerance.
        Assert.Equal(new Vector3(0, 7, 0), camera.position);
        Assert.Null(Active("rainVFX"));
    }
}

/// <summary>Jobs 14 and 26 on a mobile platform, where the harpoon flies to an aim position.</summary>
public class MobileTests : Sea
{
    public MobileTests() : base("mobile") { }

    [Fact]
    public void TheSecondHarpoonThrowsOnceAtPositionOneAtDoubleSpeed()
    {
        SeaScene.storeToolBuff[1] = true;
        Do("click btn_pause", "wait 0.1", "click btn_ReStart", "wait 0.1", "call GamePanel.Harpoonp1", "call GamePanel.HarpoonAttack");
        HarpoonController harpoon = Find<HarpoonController>();
        Assert.Equal((20f, 20f), (harpoon.attackSpeed, harpoon.recoverSpeed));
        float closest = float.MaxValue;
        for (int frame = 0; frame < 60; frame++)
        {
            Host.Step();
            closest = System.Math.Min(closest, Vector3.Distance(harpoon.transform.position, new Vector3(4, -1, 0)));
        }
        Assert.True(closest < 0.01f);
        Assert.Equal((false, true), (All("harpoon_1")[0].activeSelf, All("harpoon_2")[0].activeSelf));
        Do("wait 2");
        // Hunger at 95 two seconds after the throw means it was charged once.
        Assert.Equal(95f, P.CurrentHungerValue);
    }

    [Fact]
    public void TheJoystickAndMobileButtonsShowMoveTheBoatAndDropTheHook()
    {
        Assert.NotNull(Active("JoyStick"));
        Assert.NotNull(Active("btn_HarpoonAttack"));
        Do("joy 1 0", "wait 1");
        // InRange accepts any x from 2.9 to 3.1 after one second of full right stick.
        Assert.InRange(P.transform.position.x, 2.9f, 3.1f);
        Do("click Hook_Button");
        Assert.Equal(HookState.Attack, H.hookState);
    }
}
