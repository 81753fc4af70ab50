using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the scripts keep their state in statics, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example host with command lines, as a run of the example does.</summary>
public abstract class HostTest
{
    /// <summary>
    /// A second Start within the same test keeps appending to this same writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    Host host;

    protected void Start(params string[] lines) => StartOn("none", lines);

    protected void StartOn(string channel, params string[] lines)
    {
        Console.SetOut(output);
        // Making a host resets prefs and time, replaces Constant.instance and loads Menu, so any
        // SDK flags must be set after this.
        host = new Host(channel);
        Run(lines);
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) host.Run(line);
    }

    protected string Output => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// GameObject.Find returns only active objects, so an inactive or missing object counts as not
    /// shown.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static RotationController View => UnityEngine.Object.FindObjectOfType<RotationController>();
    /// <summary>
    /// For a turn about y alone, the quaternion's y is sin(angle/2), so twice its arcsine, in
    /// degrees, gives the angle. For example, y = 0.0523 gives 6 degrees.
    /// </summary>
    protected static float Yaw => 2 * MathF.Asin(View.transform.localRotation.y) * 180 / MathF.PI;
    /// <summary>
    /// Counts the lines that AudioSource.Play prints for the tank gun.
    /// </summary>
    protected int Shots => Output.Split('\n').Count(l => l.Trim() == "ShipTankGun plays shot");
}

public class JobTests : HostTest
{
    [Fact]
    public void BackKeyLeavesEachScreenForItsParentOnce()
    {
        Start();
        foreach (var (from, to) in new[] { ("Store", "Menu"), ("Settings", "Menu"), ("LevelSelection", "Menu"),
            ("GunSelection", "LevelSelection"), ("LevelCompleted", "LevelSelection"), ("LevelFailed", "LevelSelection") })
        {
            Run("load " + from, "back");
            Assert.Equal(to, Scene);
        }
    }

    [Theory]
    [InlineData("overseas", false)]
    [InlineData("market", true)]
    public void BackOnMenuAsksOrExitsByChannel(string channel, bool exits)
    {
        StartOn(channel, "back");
        // Only the market channel exits through the SDK; the overseas channel opens the quit
        // confirmation instead.
        Assert.Equal(exits, Output.Contains("Constant.exit market"));
        Assert.Equal(!exits, Shown("QuitConfirmation"));
        Assert.Equal(exits, Output.Contains("Application.Quit"));
    }

    [Fact]
    public void PauseFreezesTheLevelAndItsButtonsLeaveIt()
    {
        Start("load Level1", "click Pause PauseGame");
        Assert.False(View.enabled);
        Assert.False(Shown("HUD"));
        Assert.True(Shown("PausePage"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Constant.GameStates.IS_PAUSED, Constant.instance.state);
        Run("click Pause ClosePause");
        Assert.True(View.enabled);
        Assert.True(Shown("HUD"));
        Assert.False(Shown("PausePage"));
        Assert.Equal(1, Time.timeScale);
        // Restart goes through the Loading scene, and the 6 frames of wait 0.1 bring the test back
        // to Level1.
        Run("click Pause PauseGame", "click Pause LoadLoadedLevel");
        Assert.Equal("Loading", Scene);
        Run("wait 0.1");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1, Time.timeScale);
        Run("click Pause LoadHome", "wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void FirstLaunchSetsTheRewardTimesOnce()
    {
        Start();
        Assert.Equal(1, Pref("FirstTimes"));
        foreach (var (key, hours) in new[] { ("Bonus1NextTime", 0), ("Bonus2NextTime", 24), ("Bonus3NextTime", 48), ("Bonus4NextTime", 72) })
            Assert.Equal(hours, Math.Round((DateTime.Parse((string)PlayerPrefs.values[key]) - DateTime.Now).TotalHours));
        // Reloading Menu must not rewrite a bonus time that is already set.
        Run("pref string Bonus2NextTime later", "load Menu");
        Assert.Equal("later", PlayerPrefs.values["Bonus2NextTime"]);
    }

    [Fact]
    public void InGameQuitPageTogglesAndQuitsToMenu()
    {
        Start("load Level1", "wait 0.2");
        Assert.False(Shown("QuitIngamePage"));
        Run("click QuitIngame CheckQuit");
        Assert.True(Shown("QuitIngamePage"));
        Assert.False(View.enabled);
        Assert.Equal(0, Time.timeScale);
        Run("click QuitIngame CheckQuit");
        Assert.False(Shown("QuitIngamePage"));
        Assert.True(View.enabled);
        Assert.Equal(1, Time.timeScale);
        Run("click QuitIngame QuitApp", "wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MenuQuitConfirmationTogglesOnBackAndQuits()
    {
        Start("back");
        Assert.True(Shown("QuitConfirmation"));
        Run("back");
        Assert.False(Shown("QuitConfirmation"));
        Run("click QuitPage QuitApp");
        Assert.Contains("Application.Quit", Output);
    }

    [Fact]
    public void CoinsRefillTwoEnergies()
    {
        // With 1500 coins and 3 energies, the refill adds 2 energies and leaves 500 coins, so it
        // costs 1000.
        Start("pref int totalMoney 1500", "pref int NoOfEnergies 3", "load GunSelection", "show RefillEnergyPopUp");
        Assert.True(Shown("BuyEnergyStuff"));
        Assert.False(Shown("EnergyFilledStuff"));
        Assert.False(Shown("VideoButton"));
        Run("click RefillEnergyPopUp RefillWithCash RefillButton");
        Assert.Equal(5, Pref("NoOfEnergies"));
        Assert.Equal("500", TextOf("Coins"));
        Assert.Equal("5/10", TextOf("EnergyBar"));
        Assert.False(Shown("RefillEnergyPopUp"));
        Run("show RefillEnergyPopUp");
        Assert.Equal("EnergyFull", TextOf("RefillButtonText"));
    }

    [Fact]
    public void BackOnTheRewardPopUpClaimsIt()
    {
        Start("pref int totalMoney 100", "load LevelSelection", "show TutorialCompleteClaim", "back");
        // Pressing back claims the reward: 100 + 500 = 600, and the scene stays the same.
        Assert.Equal(600, Pref("totalMoney"));
        Assert.False(Shown("TutorialCompleteClaim"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void DragTurnsTheViewWithinItsLimits()
    {
        Start("load Level1", "aim 5 0", "wait 1");
        // A drag of 5 for one frame ends at a yaw of 6 degrees, checked to one decimal place. A
        // drag of 100 stops at 15, the value Host.Build sets as clamXMax.
        Assert.Equal(6, Yaw, 1);
        Run("aim 100 0", "wait 1");
        Assert.Equal(15, Yaw, 1);
        // A pitch limit below 60 holds the view at the limit, and input brings it back from there.
        Start("load Level1");
        View.clamYMax = 20;
        Run("aim 0 100", "wait 1", "aim 0 -5", "wait 2");
        // Pitch is read from x with the sign flipped, and checked to whole degrees.
        Assert.Equal(14, -2 * MathF.Asin(View.transform.localRotation.x) * 180 / MathF.PI, 0);
    }

    [Fact]
    public void MenuCountersShowSessionsAndPageVisits()
    {
        Start("wait 0.6");
        // wait 0.6 is 36 frames, after which both counters show. With no pref set, page visits
        // read 0.
        Assert.Equal("SessionCount=1", TextOf("SessionCount"));
        Assert.Equal("PageNavigationCount=0", TextOf("PageNavigationCount"));
        Run("pref int MenuPageNavigationCount 4", "load Menu", "wait 0.6");
        Assert.Equal("PageNavigationCount=4", TextOf("PageNavigationCount"));
    }

    [Fact]
    public void SettingsStepTheSensitivityWithinTheEnds()
    {
        Start("pref int totalMoney 750", "load Settings");
        Assert.Equal("750", TextOf("Coins"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.Equal(30, GameObject.Find("Dot").transform.localPosition.x);
        // The dot's x is dotPos at index playerIndx. The starting 30 is index 4. Five steps down
        // stop at index 1 (-150) with sensitivity 0.1, and nine steps up stop at index 7 (210)
        // with sensitivity 6.
        Run(Enumerable.Repeat("click Settings SensisitivityMinus", 5).ToArray());
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.Equal(1, Pref("playerIndx"));
        Assert.Equal(-150, GameObject.Find("Dot").transform.localPosition.x);
        Run(Enumerable.Repeat("click Settings SensisitivityPlus", 9).ToArray());
        Assert.Equal(6f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.Equal(7, Pref("playerIndx"));
        Assert.Equal(210, GameObject.Find("Dot").transform.localPosition.x);
    }

    [Fact]
    public void AlertedShipTankShootsAndShakesTheView()
    {
        Start("load Level1");
        // The tank fires once when the level loads, before any alert.
        Assert.Equal(1, Shots);
        Run("alert", "wait 1.6");
        // After the alert, 1.6 seconds (96 frames) bring one more shot, and the view's x rotation
        // is no longer zero.
        Assert.Equal(2, Shots);
        Assert.NotEqual(0, View.transform.localRotation.x);
    }

    [Fact]
    public void MusicPlaysTheChosenClipLooping()
    {
        // PlaybgSound 1 selects clip b, of the two clips that Host.Music gives.
        Start("pref int PlaybgSound 1", "load Menu");
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.Equal("b", music.clip.name);
        Assert.True(music.loop && music.isPlaying);
    }

    [Fact]
    public void LoadingLoadsTheNextLevel()
    {
        // Set before Start because the host does not reset this static.
        Loading.nextlevel = "Store";
        Start("load Loading", "wait 0.1");
        Assert.Equal("Store", Scene);
    }
}

public class RuleTests : HostTest
{
    [Fact]
    public void ShortOfCoinsGoesToTheStoreOnlyWhenTheSdkTakesOrders()
    {
        // With no coins, the refill shows NoMoney and adds no energy. Once the SDK takes orders,
        // the same click opens the Store instead.
        Start("load LevelSelection", "show RefillEnergyPopUp", "click RefillEnergyPopUp RefillWithCash RefillButton");
        Assert.True(Shown("NoMoney"));
        Assert.Equal(0, Pref("NoOfEnergies"));
        Constant.instance.ordersOpen = true;
        Run("click RefillEnergyPopUp RefillWithCash RefillButton");
        Assert.Equal("Store", Scene);
    }

    [Fact]
    public void FullEnergyShowsTheFilledViewAndTheVideoFollowsTheSdk()
    {
        Start("pref int NoOfEnergies 10");
        Constant.instance.videoReady = true;
        Run("load LevelSelection", "show RefillEnergyPopUp");
        Assert.True(Shown("EnergyFilledStuff"));
        Assert.False(Shown("BuyEnergyStuff"));
        Assert.True(Shown("VideoButton"));
    }

    [Fact]
    public void VideoRewardAddsOneEnergyAndRecordsTheTask()
    {
        Start("pref int NoOfEnergies 4", "load LevelSelection", "show RefillEnergyPopUp", "click RefillEnergyPopUp WatchVideoToFillEnergy");
        Assert.Equal(1, Constant.instance.videoRequests);
        Run("click RefillEnergyPopUp getReward");
        Assert.Equal(5, Pref("NoOfEnergies"));
        Assert.Equal("5/10", TextOf("EnergyBar"));
        Assert.False(Shown("RefillEnergyPopUp"));
        Assert.Equal("rewardNum", Constant.instance.task);
        Assert.Equal(1, Constant.instance.taskUpdates);
    }

    [Fact]
    public void BackOnSelectionClosesThePopUpsBeforeLeaving()
    {
        // The first back closes only the refill popup. The claim popup needs a second back, and
        // neither press leaves the scene.
        Start("load GunSelection", "show TutorialCompleteClaim", "show RefillEnergyPopUp", "back");
        Assert.False(Shown("RefillEnergyPopUp"));
        Assert.True(Shown("TutorialCompleteClaim"));
        Run("back");
        Assert.False(Shown("TutorialCompleteClaim"));
        Assert.Equal("GunSelection", Scene);
    }

    [Fact]
    public void LowestSensitivityStepSlowsTheView()
    {
        Start("load Settings", "click Settings SensisitivityMinus", "click Settings SensisitivityMinus",
            "click Settings SensisitivityMinus", "load Level1", "aim 10 0", "wait 1");
        // After three steps down, a drag of 10 gives 3 degrees, where a drag of 5 gave 6 at the
        // default setting.
        Assert.Equal(3, Yaw, 1);
    }

    [Fact]
    public void VolleysHurtOnceACycleUntilTheLevelFails()
    {
        Start("load Level1");
        HUD._instance.health = 2;
        // With health at 2, waiting 3000 frames is enough for the level to fail. The 6 shots
        // include the one fired on load.
        Run("alert", "wait 50");
        Assert.Equal("LevelFailed", Scene);
        Assert.Equal(6, Shots);
    }
}
