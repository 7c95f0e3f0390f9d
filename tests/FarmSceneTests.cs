/*
 * Tests the farm scene's scripts through the host: each test is built afresh with PlayerPrefs
 * Level set to 1 and FarmScene loaded, then gives host commands to Do and checks objects by name.
 * The static properties look up, on each read, the components the checks use, so they follow a
 * reload; the tractor's Rigidbody being kinematic stands for the tractor being frozen.
 * PlayerPrefs, Time and FieldObject's counters are static and only Level is reset here, since Load
 * clears just the objects and coroutines.
 */
using UnityEngine;
using Xunit;

public class FarmSceneTests : GameTest
{
    public FarmSceneTests()
    {
        PlayerPrefs.SetInt("Level", 1);
        Game.Load("FarmScene");
    }

    static bool Frozen => Find("Tractor").GetComponent<Rigidbody>().isKinematic;

    static RCC_Camera Follow => Find("MainCamera").GetComponent<RCC_Camera>();

    static Camera View => Find("MainCamera").GetComponent<Camera>();

    static ParticleSystem Effect => Find("AttachEffect").GetComponent<ParticleSystem>();

    static ConfigurableJoint Hitch => Find("Hitch").GetComponent<ConfigurableJoint>();

    [Fact]
    public void HitchingTakesTheImplementAtItsHookFreezesTheTractorForASecondAndOnlyOnce()
    {
        // The hook's local position (0, 0.5, 2) is expected as the connected anchor, and the
        // follow camera goes from 6 and 3.2 to 9 and 6.
        Do("enter Hitch Hook");
        Assert.Same(Find("Cultivator").GetComponent<Rigidbody>(), Hitch.connectedBody);
        Assert.Equal(new Vector3(0, 0.5f, 2), Hitch.connectedAnchor);
        Assert.False(Hitch.autoConfigureConnectedAnchor);
        Assert.Equal((9f, 6f), (Follow.distance, Follow.height));
        Assert.True(Effect.isPlaying);
        Assert.Equal(Find("Hitch").transform.position, Effect.transform.position);
        Assert.True(Shown("ObjectivePanel"));
        // With the enter command's own frame, 59 frames of 1/64 s have passed after "wait 0.9",
        // under a second; "wait 0.1" adds 7 more, 66/64 s, so the one-second freeze is over.
        Do("wait 0.9");
        Assert.True(Frozen);
        Do("wait 0.1");
        Assert.False(Frozen);
        // Distance is set to 1 so that a second hitch changing the camera would show; it stays 1
        // and the tractor stays free.
        Follow.distance = 1;
        Do("enter Hitch Hook");
        Assert.Equal(1, Follow.distance);
        Assert.False(Frozen);
    }

    [Fact]
    public void UnhitchingFreesTheJointAndHidesTheAttachButton()
    {
        Do("enter Hitch Hook");
        // The button is shown and the effect stopped first, so the checks below pass only if
        // RomoveJoint itself hides the one and plays the other.
        Find("AttachButton").SetActive(true);
        Effect.Stop();
        Do("Hitch RomoveJoint");
        Assert.Null(Hitch.connectedBody);
        Assert.True(Hitch.autoConfigureConnectedAnchor);
        Assert.Equal((6f, 3.2f), (Follow.distance, Follow.height));
        Assert.True(Effect.isPlaying);
        Assert.False(Shown("AttachButton"));
    }

    [Fact]
    public void PinchZoomKeepsTheViewWithinItsLimits()
    {
        // Going from 100 to 50 narrows the pinch by 50 and raises the view from 60 to 85;
        // narrowing by 100 more stops at 90, widening by 300 brings it back to 60, and in
        // orthographic mode widening by 100 stops the size at 0.1.
        Do("pinch 100 50");
        Assert.Equal(85, View.fieldOfView);
        Do("pinch 100 0");
        Assert.Equal(90, View.fieldOfView);
        Do("pinch 0 300");
        Assert.Equal(60, View.fieldOfView);
        View.orthographic = true;
        Do("pinch 0 100");
        Assert.Equal(0.1f, View.orthographicSize);
    }

    [Fact]
    public void CameraSwitchSwapsCamerasExceptDuringAPinchAndGoEndsTheIntro()
    {
        RCC_CameraOrbit orbit = Find("MainCamera").GetComponent<RCC_CameraOrbit>();
        Do("MainCamera CameraSwitch true");
        Assert.True(orbit.enabled);
        Assert.False(Follow.enabled);
        // The touches are set and the message is sent directly rather than through Do, so no frame
        // clears the two touches before CameraSwitch sees them; Game.Frame then clears them.
        Input.touches = new Touch[2];
        Find("MainCamera").SendMessage("CameraSwitch", false);
        Assert.True(orbit.enabled);
        Game.Frame();
        Do("MainCamera CameraSwitch false");
        Assert.True(Follow.enabled);
        Assert.False(orbit.enabled);
        // The follow camera is switched off so that Go turning it back on can be seen.
        Follow.enabled = false;
        Do("MainCamera Go");
        Assert.True(Follow.enabled);
        Assert.False(Find("MainCamera").GetComponent<CameraMoveAround>().enabled);
        Assert.True(GameManager.Instance.timeReady);
    }

    [Fact]
    public void TheParkButtonShowsOnlyWhileThePlayerIsInside()
    {
        // The cultivator is not tagged Player, so its entering shows nothing; the tractor is, and
        // the cultivator leaving afterwards does not hide the button.
        Do("enter ParkingPoint Cultivator");
        Assert.False(Shown("ParkButton"));
        Do("enter ParkingPoint Tractor", "exit ParkingPoint Cultivator");
        Assert.True(Shown("ParkButton"));
        Do("exit ParkingPoint Tractor");
        Assert.False(Shown("ParkButton"));
    }

    [Fact]
    public void TheToolButtonShowsForImplementsButNotForTheTractorHookOrTrolley()
    {
        foreach (string other in new[] { "Tractor", "Hook", "Trolley" })
        {
            // The button is shown before each entry so that each of the three is seen to leave it
            // hidden.
            Find("ToolButton").SetActive(true);
            Do("enter Field " + other);
            Assert.False(Shown("ToolButton"));
        }
        Do("enter Field Harvester");
        Assert.True(Shown("ToolButton") && Shown("HarvesterText"));
    }

    [Fact]
    public void TheCultivatorFreezesTheTractorUntilGoOnlyOnceAndOnlyOnLevelOne()
    {
        Do("enter Field Cultivator");
        Assert.True(Frozen && Shown("ProgressPanel"));
        Do("Field Go");
        Assert.False(Frozen);
        // The panel is hidden so that a second entry showing it again would be seen.
        Find("ProgressPanel").SetActive(false);
        Do("enter Field Cultivator");
        Assert.False(Frozen || Shown("ProgressPanel"));
        // Reloading with Level 2 gives fresh objects and a GameManager whose Awake reads index 2.
        PlayerPrefs.SetInt("Level", 2);
        Game.Load("FarmScene");
        Do("enter Field Cultivator");
        Assert.False(Frozen || Shown("ProgressPanel"));
    }

    [Fact]
    public void LeavingTheFieldTurnsEveryToolOffAndOnlyTheSprayerStopsSpraying()
    {
        // Set beforehand so that the sprayer leaving can be seen to clear it.
        GameManager.Instance.toolWorking = true;
        Do("enter Field Cultivator", "exit Field Cultivator");
        Assert.True(Shown("Spray") && Shown("Hook"));
        Do("exit Field Sprayer");
        Assert.DoesNotContain(new[] { "FieldParticles", "Dust", "Seeds", "ToolButton", "ToolButton2", "Spray" }, Shown);
        Assert.False(GameManager.Instance.toolWorking);
    }

    [Fact]
    public void NextLoadsTheFollowingLevelWithFreshFieldCounters()
    {
        // Non-zero counters, so that their reset by Next can be checked.
        FieldObject.count = 3;
        FieldObject.fill = 0.5f;
        int loads = Game.loads;
        Do("Level Next");
        Assert.Equal((loads + 1, 2), (Game.loads, GameManager.Instance.index));
        Assert.Equal((0, 0f), (FieldObject.count, FieldObject.fill));
        Assert.Contains("Ads: load", output.ToString());
    }

    [Fact]
    public void SkippingALevelRaisesUnlockUpToTwenty()
    {
        // Starting from 19, one skip raises unlock to 20; a second skip moves Level to 3 but
        // leaves unlock at 20.
        PlayerPrefs.SetInt("unlock", 19);
        Do("Level SkipLevelFun");
        Assert.True(Shown("SkipPanel"));
        Do("Level SkipYes");
        Assert.Equal((1, 2, 20), (PlayerPrefs.GetInt("FirstLevelCleared"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("unlock")));
        Assert.Contains("Ads: show rewardedVideo", output.ToString());
        Do("Level SkipYes");
        Assert.Equal((3, 20), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("unlock")));
    }

    [Fact]
    public void LevelPanelCoinsOkayDetachAndWaterer()
    {
        Do("Level EarnCoins");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalEarning"));
        Assert.True(Shown("CoinsPanel"));
        Assert.Contains("Ads: show rewardedVideo", output.ToString());
        Find("Tractor").GetComponent<Rigidbody>().isKinematic = true;
        Do("Level Okay");
        Assert.False(Frozen);
        Assert.True(Shown("ObjectivePanel"));
        Find("Tractor").GetComponent<Rigidbody>().isKinematic = true;
        Do("Level Detach", "Level WatererOff");
        Assert.False(Frozen || Shown("Waterer"));
    }
}
