/*
 * Checks the fishing part of a sea run: the HUD and eat button, fish movement, and what each kind
 * of fish does on the hook. Each test starts from the Sea base run and uses Only to keep just the
 * chosen fish in the water. It drives the game with Do commands and the Hook and Harpoon helpers,
 * then reads player, game and hook state through P, G and H. Several values are often compared as
 * one tuple, so a single assertion covers weight, hunger or willpower, and the last sound
 * together. Big fish and the tuna must be harpooned before they are hooked, because a hook alone
 * is expected to leave them free.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 8-13: the HUD, the fish, the hook and what each kind does on it.</summary>
public class FishingTests : Sea
{
    [Fact]
    public void HudShowsWeightAndDaysAndTheEatButtonEatsOnlyWhenThereIsFish()
    {
        // Weight and hunger are set before the frame wait, so the HUD text read after the wait
        // reflects them.
        P.getFishWight = 12;
        P.CurrentHungerValue = 50;
        // Entering the button's area is expected to set isEatFish, and leaving it clears the flag
        // again.
        Do("wait 0.1", "enter GetFishWightCount_Button");
        Assert.Equal("X 12", Get<Text>("txt_FishWight").text);
        Assert.Equal("Day: 1", Get<Text>("txt_Day").text);
        Assert.True(G.isEatFish);
        Do("exit GetFishWightCount_Button");
        Assert.False(G.isEatFish);

        Do("click GetFishWightCount_Button");
        // One click trades 5 weight for 10 hunger, so 12 becomes 7 and 50 becomes 60, and the
        // eating sound plays.
        Assert.Equal((7, 60f, "进食"), (P.getFishWight, P.CurrentHungerValue, Host.LastSound));

        P.getFishWight = 0;
        // LastSound is cleared first, so the null check proves that a click with no weight plays
        // nothing and leaves hunger at 60.
        Host.LastSound = null;
        Do("click GetFishWightCount_Button");
        Assert.Equal((0, 60f, null), (P.getFishWight, P.CurrentHungerValue, Host.LastSound));
    }

    [Fact]
    public void FishTurnAtTheEdgesStayBelowTheBoatFaceTheirWayAndSwimFasterInRain()
    {
        // Gathers the controllers of all three swimming kinds, and Only then hides every other
        // fish and shark.
        FishController[] fish = All("SmallFish").Concat(All("BigFish")).Concat(All("Squid")).Select(obj => obj.GetComponent<FishController>()).ToArray();
        Only(fish.Select(f => f.gameObject).ToArray());
        // For 1000 frames, every fish must stay within x ±15.2 and y -6.2 to 2.2, and face the
        // sign of its x direction; a zero x direction is skipped because it has no facing.
        for (int frame = 0; frame < 1000; frame++)
        {
            Host.Step();
            foreach (FishController f in fish)
            {
                Vector3 position = f.transform.position;
                Assert.InRange(position.x, -15.2f, 15.2f);
                Assert.InRange(position.y, -6.2f, 2.2f);
                if (f.moveDirection.x != 0) Assert.Equal(f.moveDirection.x > 0, f.transform.localScale.x > 0);
            }
        }
        // Sunny animation speed is expected in [1, 2], and after rain starts and 3.1 s pass it
        // must lie in [2, 4].
        Assert.All(fish, f => Assert.InRange(f.transform.Find("Skeleton").GetComponent<SkeletonAnimation>().timeScale, 1, 2));
        G.isSunnyDay = false;
        Do("wait 3.1");
        Assert.All(fish, f => Assert.InRange(f.transform.Find("Skeleton").GetComponent<SkeletonAnimation>().timeScale, 2, 4));

        // A fish placed past the right edge while heading right must be back inside x = 15 within
        // a second.
        fish[0].transform.position = new Vector3(15.5f, -3, 0);
        fish[0].moveDirection = Vector3.right;
        Do("wait 1");
        Assert.True(fish[0].transform.position.x < 15);
    }

    [Fact]
    public void ASmallFishOnTheHookIsReeledUpAndCollected()
    {
        GameObject fish = All("SmallFish")[0];
        Only(fish);
        // Single throws unless exactly one of the look_0 to look_3 children is active.
        int look = Enumerable.Range(0, 4).Single(i => fish.transform.Find("look_" + i).gameObject.activeSelf);
        Hook(fish);
        Assert.True(H.isFishHook);
        Assert.NotNull(Active("hookFish"));

        Do("wait 3");
        // The landed weight is 5 plus a bonus for each look; for example, look 1 gives 5 + 2 = 7.
        Assert.Equal(5 + new[] { 4, 2, 3, 1 }[look], P.getFishWight);
        Assert.Equal("钓到小鱼", Host.LastSound);
        Assert.False(fish.activeSelf);
        Assert.Equal(HookState.None, H.hookState);
        Assert.NotNull(Active("hookReady"));
    }

    [Fact]
    public void ABigFishBreaksFreeUnlessHarpoonedOnceAndLandedAddsWeightWillpowerAndItsEvent()
    {
        GameObject[] big = All("BigFish");
        Only(big);
        Hook(big[1], "1");
        Assert.True(H.isFishHook);
        // Without a harpoon hit, the hooked big fish stays active and no weight is added.
        Do("wait 3");
        Assert.True(big[1].activeSelf);
        Assert.Equal(0, P.getFishWight);

        int events = 0;
        // Counts raises of the big-fish event, which must happen exactly once, on landing.
        SeaScene.HookBigFish.OnEventRaised += () => events++;
        P.CurrentWillPowerValue = 50;
        Harpoon(big[0]);
        // An active blood clone shows that the harpoon struck.
        Assert.Contains(All("Blood(Clone)"), blood => blood.activeSelf);
        Do("wait 2");
        Hook(big[0], "1");
        Do("wait 3");
        Assert.False(big[0].activeSelf);
        // After landing: 20 weight, willpower up from 50 to 60, one event and the big-fish sound.
        Assert.Equal((20, 60f, 1, "钓到大鱼"), (P.getFishWight, P.CurrentWillPowerValue, events, Host.LastSound));
    }

    [Fact]
    public void TheTunaBreaksFreeUntilHarpoonedThreeTimesAndLandedSetsGetTuna()
    {
        GameObject tuna = All("Tuna")[0];
        Only(tuna);
        int fights = 0;
        SeaScene.FightWithTuna.OnEventRaised += () => fights++;
        P.CurrentWillPowerValue = 50;
        // Two hits are not enough: each must raise the fight event, yet the hooked tuna still gets
        // away and getTuna stays false.
        for (int hit = 1; hit <= 2; hit++)
        {
            Harpoon(tuna);
            Assert.True(fights >= hit);
            Do("wait 2");
            Hook(tuna, "1");
            Assert.True(H.isFishHook);
            Do("wait 4");
            Assert.True(tuna.activeSelf);
            Assert.False(G.getTuna);
        }
        Harpoon(tuna);
        Do("wait 2");
        Hook(tuna, "1");
        Do("wait 5");
        Assert.True(G.getTuna);
        Assert.False(tuna.activeSelf);
        // Landing the tuna lifts willpower from 50 to 80.
        Assert.Equal(80f, P.CurrentWillPowerValue);
    }

    [Fact]
    public void ASquidLetsGoWhenItsTimeRunsOutReleasesInkAndDartsOff()
    {
        GameObject squid = All("Squid")[0];
        Only(squid);
        Hook(squid);
        // At 1.5 s the squid still holds and no ink exists; by 2.1 s ink is active, so the let-go
        // time falls between the two.
        Do("wait 1.5");
        Assert.True(squid.activeSelf);
        Assert.Empty(All("Ink(Clone)"));

        Do("wait 0.6");
        Assert.Contains(All("Ink(Clone)"), ink => ink.activeSelf);
        Do("wait 3");
        Assert.False(squid.activeSelf);
        // After darting off, the squid is hidden at least 11 units from the centre.
        Assert.True(Mathf.Abs(squid.transform.position.x) >= 11);
    }
}
