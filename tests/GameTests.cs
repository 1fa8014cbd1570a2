/*
 * Drives Scene the way a player would and checks what gets saved, printed and shown. Capture runs
 * Scene.Load, or a list of Run commands, with Console.Out redirected into a string. Shown then
 * reads one named object's value from the last screen in that text. The constructor wipes
 * PlayerPrefs and resets the SwipeScript statics, so each test starts as a first run. A test that
 * wants saved progress writes PlayerPrefs before calling Load. The assertions check PlayerPrefs
 * values, the plug-in stubs' printed lines, and which objects are on screen after the commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scene as a user does, each test as a new player unless it gives saved progress first.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. DeleteAll also
    /// rewrites PlayerPrefs.txt empty, so a file left by an earlier run can't seed progress.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SwipeScript.count = 0;
        SwipeScript.numberofSwipes = 0;
        SwipeScript.Swiped = false;
    }

    [Fact]
    public void AFirstRunSeedsTheProgressAndShowsTheMenu()
    {
        // Load prints no screen of its own. "wait 0" runs no frame and only prints a screen, which
        // gives Shown something to read.
        string output = Capture(Scene.Load) + Play("wait 0");

        Assert.Equal(new[] { 1, 5, 1, 1, 1, 50 }, new[] { "greaseValue", "fromgreaseValue", "speedValue", "fromspeedValue", "Xp", "ExpectedSwipes" }.Select(PlayerPrefs.GetInt));
        Assert.Contains("Ad asked for page MENU", output);
        Assert.Contains("More games buttons show", output);
        Assert.Equal("0", Shown(output, "MenuCoins"));
        Assert.NotNull(Shown(output, "Play"));
        Assert.Null(Shown(output, "Quit"));
    }

    [Fact]
    public void SavedProgressIsNotSeededAgain()
    {
        PlayerPrefs.SetInt("greaseValue", 3);
        PlayerPrefs.SetInt("Xp", 4);

        Capture(Scene.Load);

        Assert.Equal(3, PlayerPrefs.GetInt("greaseValue"));
        // Only two keys were saved, and fromgreaseValue still reads 0, GetInt's answer for a
        // missing key. So a Load with saved progress fills in none of the first-run values.
        Assert.Equal(0, PlayerPrefs.GetInt("fromgreaseValue"));
        Assert.Equal(4, PlayerPrefs.GetInt("Xp"));
    }

    [Fact]
    public void PlayStartsARoundOfFourSwipes()
    {
        Capture(Scene.Load);

        string output = Play("click Play");

        Assert.Contains("Ad asked for page INGAME", output);
        Assert.Contains("More games buttons hide", output);
        Assert.Equal("SWIPES LEFT : 4", Shown(output, "SwipesLeft"));
        Assert.Equal("0", Shown(output, "Spins"));
        Assert.NotNull(Shown(output, "Down"));
        Assert.Null(Shown(output, "Play"));
    }

    [Theory]
    [InlineData("300 400 900 400", 1)]
    [InlineData("800 300 800 900", 1)]
    [InlineData("100 1200 700 1200", -1)]
    [InlineData("800 1500 800 900", -1)]
    public void ASwipeTurnsTheSpinnerAsAPushAtThatSpotWouldInEachQuarter(string swipe, int sign)
    {
        Capture(Scene.Load);

        // The trailing "wait 0.02" runs one more frame after the swipe ends, before the velocity
        // is read.
        string output = Play("click Play", "swipe " + swipe, "wait 0.02");

        // 600 pixels at speed 100 add 1200 degrees a second, slowed for two frames since.
        float velocity = Spinner().angularVelocity;
        Assert.Equal(sign, Math.Sign(velocity));
        Assert.InRange(Math.Abs(velocity), 1100f, 1200f);
        Assert.Equal("SWIPES LEFT : 3", Shown(output, "SwipesLeft"));
        Assert.Null(Shown(output, "Hand"));
        Assert.Null(Shown(output, "Down"));
    }

    [Fact]
    public void ShortSlowAndSpentSwipesAndSwipesInTheShopDoNothing()
    {
        Capture(Scene.Load);

        // The first swipe comes before Play, the 30-pixel one is short, and the one with 0.6
        // seconds takes 29 empty frames between start and end. The last swipe is made while the
        // shop is open.
        string output = Play("swipe 300 400 900 400", "click Play", "swipe 300 400 330 400", "swipe 300 400 900 400 0.6", "click Shop", "swipe 300 400 900 400", "wait 0.02");

        Assert.Equal(0f, Spinner().angularVelocity);
        Assert.Equal("SWIPES LEFT : 4", Shown(output, "SwipesLeft"));
        Assert.NotNull(Shown(output, "Hand"));

        // Once the shop closes, the same swipe counts again and spends one of the four swipes.
        output = Play("click Close", "swipe 300 400 900 400", "wait 0.02");

        Assert.Equal("SWIPES LEFT : 3", Shown(output, "SwipesLeft"));
    }

    [Fact]
    public void EachTurnThroughTheCounterCountsASpinAndPlaysThatSpinnersClip()
    {
        PlayerPrefs.SetInt("mySpinnerNumber", 2);
        Capture(Scene.Load);

        // Eight seconds is 400 frames, long enough for the spinner to stop.
        string output = Play("click Play", "swipe 300 400 900 400", "wait 8");

        // About 1200 degrees in all: three full turns.
        Assert.Equal(3, output.Split('\n').Count(line => line == "Plays spin2"));
        Assert.Equal("3", Shown(output, "Spins"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalSwipes"));
        Assert.Equal("spinner2", Shown(output, "Spinner"));
    }

    [Fact]
    public void WhenTheSpinnerStopsTheRoundEndsAndPaysSpinsTimesXp()
    {
        PlayerPrefs.SetInt("totalCoins", 10);
        PlayerPrefs.SetInt("Xp", 2);
        Capture(Scene.Load);

        string output = Play("click Play", "swipe 300 400 900 400");
        // Waits a frame at a time, for at most 1000 frames, until RetrySpins shows. This keeps the
        // test from depending on the exact frame the spinner stops.
        for (int frame = 0; frame < 1000 && Shown(output, "RetrySpins") == null; frame++)
        {
            output = Play("wait 0.02");
        }

        // 10 saved coins plus 3 spins times Xp 2 gives 16.
        Assert.Equal(new[] { "3", "3", "16" }, new[] { "RetrySpins", "BestSpins", "RetryTotalCoins" }.Select(name => Shown(output, name)));
        Assert.Equal("SWIPES LEFT : 0", Shown(Play("wait 0.02"), "SwipesLeft"));
        // The output checked here is the frame that showed the retry panel plus the 9 frames after
        // the one above. So no ad is asked in the first ten frames after it, and one is asked
        // within the next three.
        Assert.DoesNotContain("LEVELCOMPLETE", output + Play("wait 0.18"));
        Assert.Contains("Ad asked for page LEVELCOMPLETE", Play("wait 0.06"));

        // 200 pixels make one turn, which pays but is no best.
        output = Play("click Retry", "swipe 300 400 500 400", "wait 8");

        // 16 plus 1 spin times Xp 2 gives 18. BestSpins keeps the earlier 3.
        Assert.Equal(new[] { "1", "3", "18" }, new[] { "RetrySpins", "BestSpins", "RetryTotalCoins" }.Select(name => Shown(output, name)));
        Assert.Equal(18, PlayerPrefs.GetInt("totalCoins"));
    }

    [Fact]
    public void ReachingTheExpectedSpinsRaisesXpAndDoublesTheNextTarget()
    {
        PlayerPrefs.SetInt("ExpectedSwipes", 2);
        Capture(Scene.Load);

        string output = Play("click Play", "swipe 300 400 900 400", "wait 8");

        Assert.Equal(2, PlayerPrefs.GetInt("Xp"));
        Assert.Equal(4, PlayerPrefs.GetInt("ExpectedSwipes"));
        Assert.Equal(" X 2", Shown(output, "Xp"));
    }

    [Fact]
    public void UpgradesCostTheSquareOfTheirLevelAndHideWhenCoinsFallShort()
    {
        // The costs shown work out as 75 times the grease level squared and 50 times the speed
        // level squared. Speed 5 costs 1250 and grease 1 costs 75, so 1330 coins buy both, in that
        // order.
        PlayerPrefs.SetInt("totalCoins", 1330);
        PlayerPrefs.SetInt("speedValue", 5);
        PlayerPrefs.SetInt("fromspeedValue", 11);
        Capture(Scene.Load);

        string output = Play("click Play", "click Shop");

        Assert.Equal(new[] { "GREASE LEVEL(1", "GREASE LEVEL(   )", "75", "5 -> 10" }, Upgrade(output, "Grease"));
        Assert.Equal(new[] { "SPEED SPINNER(5", "SPEED SPINNER(   )", "1.25k", "11 -> 16" }, Upgrade(output, "Speed"));
        Assert.All(new[] { "GreaseButton", "SpeedButton", "Mark2", "Mark4" }, name => Assert.NotNull(Shown(output, name)));

        output = Play("click SpeedButton");

        // 1330 less 1250 leaves 80. The next speed level, 6, costs 6 squared times 50, 1800, so
        // its button and Mark2 hide.
        Assert.Equal(80, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(new[] { "SPEED SPINNER(6", "SPEED SPINNER(   )", "1.8k", "16 -> 22" }, Upgrade(output, "Speed"));
        Assert.Null(Shown(output, "SpeedButton"));
        Assert.Null(Shown(output, "Mark2"));

        output = Play("click GreaseButton");

        // 80 less 75 leaves 5. Grease 2 now costs 300, so its button and Mark4 hide too.
        Assert.Equal(5, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(new[] { "GREASE LEVEL(2", "GREASE LEVEL(   )", "300", "10 -> 15" }, Upgrade(output, "Grease"));
        Assert.Null(Shown(output, "GreaseButton"));
        Assert.Null(Shown(output, "Mark4"));

        // Level 10 is the last, though the coins would buy more.
        PlayerPrefs.SetInt("totalCoins", 30000);
        PlayerPrefs.SetInt("greaseValue", 9);
        PlayerPrefs.SetInt("speedValue", 9);
        output = Play("wait 0.02", "click GreaseButton", "click SpeedButton");

        // Both levels stop at 10 even with 30000 coins. Once there, both buttons and both marks
        // stay hidden.
        Assert.Equal(new[] { 10, 10 }, new[] { "greaseValue", "speedValue" }.Select(PlayerPrefs.GetInt));
        Assert.All(new[] { "GreaseButton", "SpeedButton", "Mark2", "Mark4" }, name => Assert.Null(Shown(output, name)));
    }

    [Fact]
    public void SpinsPastTheTargetUnlockTheNextSpinnerWhichCanThenBeChosen()
    {
        // At Load, 100 spins is not past the target, so nothing unlocks yet.
        PlayerPrefs.SetInt("totalSwipes", 100);
        Capture(Scene.Load);

        Assert.Equal(0, PlayerPrefs.GetInt("unLockedFidjets"));

        // Written after Load, 101 is seen by the frames of the next commands. Those frames unlock
        // spinner 1 and set totalSwipes back to 0.
        PlayerPrefs.SetInt("totalSwipes", 101);
        string output = Play("click Play", "click Shop");

        Assert.Equal(1, PlayerPrefs.GetInt("unLockedFidjets"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalSwipes"));
        Assert.NotNull(Shown(output, "Mark0"));
        // Back0 belongs to the chosen spinner and is highlighted. Back1 is unlocked but not
        // chosen, so it is normal and grey. Icon2 is still locked and dimmed to 0.2 in every
        // channel.
        Assert.Equal("highlight, RGBA(1.000, 1.000, 1.000, 1.000), fill 1", Shown(output, "Back0"));
        Assert.Equal("normal, RGBA(0.500, 0.500, 0.500, 1.000), fill 1", Shown(output, "Back1"));
        Assert.Equal("spinner1, RGBA(1.000, 1.000, 1.000, 1.000), fill 1", Shown(output, "Icon1"));
        Assert.Equal("spinner2, RGBA(0.200, 0.200, 0.200, 0.200), fill 1", Shown(output, "Icon2"));

        // Clicking locked spinner 2's back changes nothing; spinner 0 stays on the spinner.
        output = Play("click Back2");

        Assert.Equal("spinner0", Shown(output, "Spinner"));
        Assert.NotNull(Shown(output, "Mark0"));

        // Choosing the unlocked spinner 1 moves the highlight to Back1 and hides Mark0.
        output = Play("click Back1");

        Assert.Equal("spinner1", Shown(output, "Spinner"));
        Assert.Null(Shown(output, "Mark0"));
        Assert.Equal("highlight, RGBA(1.000, 1.000, 1.000, 1.000), fill 1", Shown(output, "Back1"));
        Assert.Equal("normal, RGBA(0.500, 0.500, 0.500, 1.000), fill 1", Shown(output, "Back0"));
    }

    [Fact]
    public void TheMenuButtonsSwitchSoundOpenTheStoreAndAskThePlugIns()
    {
        Capture(Scene.Load);

        // Sound toggles the button's sprite and sets AudioListener.volume to 0, then back.
        Assert.StartsWith("soundOff", Shown(Play("click Sound"), "Sound"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.StartsWith("soundOn", Shown(Play("click Sound"), "Sound"));
        Assert.Contains("Opens market://details?id=com.example.fidgetspinner", Play("click Rate"));
        Assert.Contains("Opens market://search?q=pub:Example Studio", Play("click Mg"));
        Assert.Contains("Sharing is not available here", Play("click Share"));
        Assert.Contains("Purchase of noads refused", Play("click Noads"));

        // With NoAdsDone set to "true", Noads asks for no purchase.
        PlayerPrefs.SetString("NoAdsDone", "true");

        Assert.DoesNotContain("Purchase", Play("click Noads"));
    }

    [Fact]
    public void BackAsksToQuitFromTheMenuAndReturnsToItBetweenRounds()
    {
        Capture(Scene.Load);

        // Back on the menu shows the quit panel, and hideQuite hides it again.
        Assert.NotNull(Shown(Play("back"), "hideQuite"));
        Assert.Null(Shown(Play("click hideQuite"), "Quit"));
        // Back during a round with swipes left keeps the score panel up.
        Assert.NotNull(Shown(Play("click Play", "back"), "Spins"));

        // Once the round has ended, back returns to the menu.
        string output = Play("swipe 300 400 900 400", "wait 8", "back");

        Assert.NotNull(Shown(output, "Play"));
        Assert.Null(Shown(output, "Spins"));

        // The second back opens the quit panel, and Quit clears Application.isPlaying. That stays
        // false until the next Load's PlayerLoop.Clear.
        Play("back", "click Quit");

        Assert.False(Application.isPlaying);
    }

    [Theory]
    [InlineData(1000, "1000")]
    [InlineData(1050, "1.05K")]
    public void CoinsAboveAThousandShowInThousandsWithTwoDecimals(int coins, string shown)
    {
        PlayerPrefs.SetInt("totalCoins", coins);
        Capture(Scene.Load);

        // Exactly 1000 shows plain, while 1050 becomes 1.05K. The menu, the round and the retry
        // panel all use the same form.
        Assert.Equal(shown, Shown(Play("wait 0"), "MenuCoins"));
        Assert.Equal(shown, Shown(Play("click Play"), "Coins"));
        // 51 pixels turn the spinner less than once: a round of no spins.
        Assert.Equal(shown, Shown(Play("swipe 300 400 351 400", "wait 8"), "RetryTotalCoins"));
    }

    [Fact]
    public void ATabFillsTheOtherTabAndEmptiesItself()
    {
        Capture(Scene.Load);

        // Clicking a tab empties its own image's fill to 0 and fills the other tab's to 1.
        string output = Play("click Play", "click Shop", "click TabSpinners");

        Assert.EndsWith("fill 0", Shown(output, "TabSpinners"));
        Assert.EndsWith("fill 1", Shown(output, "TabUpgrades"));

        output = Play("click TabUpgrades");

        Assert.EndsWith("fill 1", Shown(output, "TabSpinners"));
        Assert.EndsWith("fill 0", Shown(output, "TabUpgrades"));
    }

    static Rigidbody2D Spinner()
    {
        // Find only sees active objects; the Spinner object is always active in this scene.
        return GameObject.Find("Spinner").GetComponent<Rigidbody2D>();
    }

    static string[] Upgrade(string output, string name)
    {
        return new[] { "Title", "Title1", "Cost", "FromTo" }.Select(text => Shown(output, name + text)).ToArray();
    }

    /// <summary>
    /// Every Run prints a screen, so the output holds one screen per command, and Shown reads only
    /// the last.
    /// </summary>
    static string Play(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
            {
                Scene.Run(command);
            }
        });
    }

    /// <summary>
    /// The finally restores the real console even when the action throws, so later tests still
    /// write there.
    /// </summary>
    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // What the last screen of the output shows of the object, or null when it isn't on screen.
    static string Shown(string output, string name)
    {
        // The output must hold at least one screen, or LastIndexOf gives -1 and Substring throws.
        // Matching on the name plus ": " at the line's start means RetrySpins never answers for
        // Spins.
        string line = output.Substring(output.LastIndexOf("--\n")).Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        // For "Spins: 3" this gives "3".
        return line?.Substring(name.Length + 2);
    }
}
