// The game on the main camera, played through the example's scene.
using System;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Plays the whole game through the scene that Scene.Build or Scene.Open makes. It covers start-up
/// timing, the gaze menu, survival with enemies, hearts and a highscore, the dart game with its
/// power meter, levels and nine shots, pausing by tilt, and the purchase gates. Input arrives only
/// through Game.Look, Game.Trigger and Game.Tilt, and time passes through Game.Wait, Until and
/// Engine.Frame. Results are read from which named objects exist, from the text Game.Seen returns,
/// from PlayerPrefs and the captured log, and from GUIScript's public fields.
/// </summary>
public class GameTests
{
    [Fact]
    public void StartUpHidesTheTitleTurnsTheSpawnerAndReadsThePurchase()
    {
        GUIScript gui = Build();
        // The title still shows at 1.4 s and is gone by 1.6 s, so it hides between the two; by
        // then the spawner has turned to 160 degrees.
        Game.Wait(1.4f);
        Assert.True(Shows("Title"));
        Game.Wait(0.2f);
        Assert.False(Shows("Title"));
        Assert.Equal(160, gui.spawner.eulerAngles.y, 3);
        Assert.Contains("Billing: initialised", Log.ToString());
        // With no stored values, the discount sign and its timer show and the price does not.
        Assert.True(Shows("Discount") && Shows("Timer") && !Shows("Price"));

        // A stored "Abs" of 1 hides all three purchase signs.
        Build(("Abs", 1));
        Game.Wait(1.6f);
        Assert.False(Shows("Discount") || Shows("Price") || Shows("Timer"));

        // A stored "DiscountOver" of 1 shows the price alone.
        Build(("DiscountOver", 1));
        Game.Wait(1.6f);
        Assert.True(Shows("Price") && !Shows("Discount") && !Shows("Timer"));
    }

    [Fact]
    public void TheItemLookedAtComesTowardTheViewerAndGoesBack()
    {
        GUIScript gui = Build();
        Game.Wait(2);
        Vector3 place = Find("info").transform.position;
        Game.Look("info");
        // The item under the gaze moves about 3 units closer to the camera, and it returns exactly
        // to its place once the gaze moves on.
        Assert.Equal(Vector3.Distance(place, gui.transform.position) - 3, Vector3.Distance(Find("info").transform.position, gui.transform.position), 1);
        Game.Look("tutorial");
        Assert.Equal(place, Find("info").transform.position);
        // A trigger while looking at the spawner leaves gamestate at 0, so not every gazed object
        // opens something.
        Game.Look("Spawner");
        Game.Trigger();
        Assert.Equal(0, gui.gamestate);
    }

    [Fact]
    public void InfoAndTutorialOpenOnTriggerAndTiltGoesBack()
    {
        Build();
        Game.Wait(2);
        // Info and tutorial take the same path: trigger opens the screen and tilt brings back the
        // menu.
        foreach (var (item, screen) in new[] { ("info", "Info"), ("tutorial", "Tutorial") })
        {
            Game.Look(item);
            Game.Trigger();
            Assert.True(Shows(screen) && !Shows("Menu"));
            Game.Tilt();
            Assert.True(Shows("Menu") && !Shows(screen));
            // Back on the menu with the gaze still on the item: it answers again.
            Game.Wait(0.1f);
            Game.Trigger();
            Assert.True(Shows(screen));
            Game.Tilt();
        }
    }

    [Fact]
    public void SurvivalScoresHitsLosesHeartsAndEndsOnTheHighscore()
    {
        GUIScript gui = Open("play");
        // Twelve seconds are enough for the first enemy, which PartsTests sees appear between 9.9
        // and 10.1 s.
        Game.Wait(12);
        Assert.Contains("hearts: 5", Game.Seen());
        Game.Look("Enemy");
        Game.Trigger();
        Game.Wait(1);
        Assert.Contains("[Score] 1", Game.Seen());
        Assert.True(Shows("Explosion") && !Shows("Enemy"));
        // Seventeen more seconds let a later, unshot enemy arrive and cost a heart.
        Game.Wait(17);
        Assert.Contains("hearts: 4", Game.Seen());
        Until(() => gui.lifes < 1);
        // One frame after the last heart the highscore screen is up, and a score of 1 beats the
        // empty stored value.
        Engine.Frame();
        Assert.Equal("New Highscore!", Find("Best").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("heighScore"));
        // A trigger on the highscore screen restarts survival with 5 hearts, a score of 0 and the
        // HUD.
        Game.Trigger();
        Game.Wait(0.1f);
        Assert.True(gui.lifes == 5 && gui.score == 0 && Shows("HUD") && !Shows("Highscore"));
        // Enemies spawn 49 to 50 units out, so any enemy within 45 of the origin would be one left
        // over from the lost round.
        Assert.DoesNotContain(Engine.Live, o => o.name == "Enemy" && Vector3.Distance(o.transform.position, Vector3.zero) < 45);
    }

    [Fact]
    public void SurvivalPausesResumesAndLeavesForTheMenu()
    {
        GUIScript gui = Open("play");
        Game.Wait(11);
        Game.Tilt();
        Vector3 enemy = Find("Enemy").transform.position;
        Game.Wait(1);
        Assert.True(Time.timeScale == 0 && Shows("Pause") && !Shows("HUD"));
        // The position taken right after the tilt is unchanged a second later, because timeScale
        // is 0.
        Assert.Equal(enemy, Find("Enemy").transform.position);
        Game.Trigger();
        Assert.True(Time.timeScale == 1 && Shows("HUD") && !Shows("Pause"));
        // Score and hearts are set by hand so that leaving by the second tilt can be seen to reset
        // them.
        gui.score = 3;
        gui.lifes = 2;
        Game.Tilt();
        // The first tilt pauses, and a tilt from the pause goes to the menu.
        Game.Tilt();
        Game.Wait(0.1f);
        Assert.True(Shows("Menu") && !Shows("Pause") && !Shows("Enemy"));
        Assert.True(gui.score == 0 && gui.lifes == 5 && !gui.spawner.GetComponent<EnemieSpawner>().enabled);
    }

    [Fact]
    public void ALowerScoreShowsTheHighscoreAndKeepsItThenTiltGoesToTheMenu()
    {
        // A stored highscore of 5 beats the score of 0 this round ends with, so the screen shows
        // it and PlayerPrefs keeps it.
        GUIScript gui = Open("play", ("heighScore", 5));
        Until(() => gui.lifes < 1);
        Game.Wait(0.1f);
        Assert.Contains("[Best] Highscore: 5", Game.Seen());
        Assert.Equal(5, PlayerPrefs.GetInt("heighScore"));
        Game.Tilt();
        Game.Wait(0.1f);
        Assert.True(Shows("Menu") && !Shows("Highscore") && gui.lifes == 5 && !Shows("Enemy"));
    }

    /// <summary>Waits for the next shot and shoots, when the meter shows at least 6.</summary>
    static void Shoot(GUIScript gui)
    {
        // Waits until no shot is pending, dart play is on (gamestate 4) and the meter reads at
        // least 6; Until gives up after 7200 frames even if this never happens.
        Until(() => !gui.wait && !gui.tempinput && gui.gamestate == 4 && gui.power >= 6);
        Game.Trigger();
    }

    [Fact]
    public void DartGameScoresRingsLevelsUpAndEndsAfterNineShots()
    {
        GUIScript gui = Open("dart", ("Abs", 1));
        Assert.True(Shows("Target") && Shows("Slingshot") && Shows("Dart HUD"));
        var shown = new System.Collections.Generic.HashSet<string>();
        // Over 90 frames the power meter must show 11 different textures.
        for (int i = 0; i < 90; i++)
        {
            Engine.Frame();
            shown.Add(Find("Power").GetComponent<UnityEngine.UI.RawImage>().texture.name);
        }
        Assert.Equal(11, shown.Count);
        Game.Look("Target");
        Shoot(gui);
        Game.Wait(1.6f);
        // The first shot at the target scores 12, and the counter moves to 2/9.
        Assert.Contains("[Dart score] 12", Game.Seen());
        Assert.Contains("[Shots] 2/9", Game.Seen());
        Shoot(gui);
        Shoot(gui);
        Game.Wait(1.5f);
        // Three shots reach level 2, which moves the target from z = -20 to -35.
        Assert.Contains("[Level] Level 2", Game.Seen());
        Assert.Equal(-35, gui.scheibe.position.z, 3);
        Game.Wait(2);
        Assert.True(!Shows("Level") && Shows("Target"));
        // Six more shots, from i = 3 to 8, make nine in all and end the round.
        for (int i = 3; i < 9; i++) Shoot(gui);
        Game.Wait(1.6f);
        Assert.True(Shows("Highscore") && !Shows("Dart HUD"));
        Assert.Equal(gui.score4, PlayerPrefs.GetInt("heighScore4"));
        Assert.True(gui.score4 > 12);
        Game.Trigger();
        // A trigger restarts the dart game at shot 1 with a score of 0 and the target back at z =
        // -20.
        Assert.True(gui.shots == 1 && gui.score4 == 0 && Shows("Dart HUD") && gui.scheibe.position.z == -20);
        Game.Tilt();
        Game.Tilt();
        Assert.True(Shows("Menu") && !Shows("Target") && !Shows("Dart HUD"));
    }

    [Fact]
    public void DartGameTakesNoSecondShotInItsWait()
    {
        GUIScript gui = Open("dart", ("Abs", 1));
        Shoot(gui);
        Game.Wait(1);
        // This trigger falls inside the first shot's wait, so after 1.6 s the counter shows only
        // 2.
        Game.Trigger();
        Game.Wait(1.6f);
        Assert.Equal(2, gui.shots);
    }

    [Fact]
    public void DartGamePausesResumesAndLeavesForTheMenu()
    {
        GUIScript gui = Open("dart", ("Abs", 1));
        Game.Tilt();
        Assert.True(Time.timeScale == 0 && Shows("Pause") && !Shows("Dart HUD"));
        Game.Trigger();
        Assert.True(Time.timeScale == 1 && Shows("Dart HUD") && !Shows("Pause"));
        Game.Tilt();
        Game.Tilt();
        // Leaving from the pause hides the target and sets gamestate back to 0 together with the
        // menu.
        Assert.True(Shows("Menu") && !Shows("Pause") && !Shows("Target") && gui.gamestate == 0);
    }

    [Fact]
    public void UnpaidDartAsksForTheDiscountAndStaysClosed()
    {
        GUIScript gui = Open("dart");
        Assert.Contains("Billing: discount offer refused", Log.ToString());
        // Without "Abs", the dart item asks billing for the discount and the game stays on the
        // menu; the timer reads minutes and seconds, such as "29m 5s".
        Assert.True(gui.gamestate == 0 && !Shows("Target") && Shows("Menu"));
        Assert.Matches(@"^\d+m \d+s$", Find("Timer").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void LapsedDiscountAsksForTheFullPriceAndPaidBillingHidesTheSigns()
    {
        Build();
        // A purchase time stored 31 minutes ago, as DateTime binary, makes the game store
        // "DiscountOver" and swap the discount sign for the price.
        PlayerPrefs.SetString("Time", DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        Game.Wait(2);
        Assert.Equal(1, PlayerPrefs.GetInt("DiscountOver"));
        Assert.True(Shows("Price") && !Shows("Discount") && !Shows("Timer"));
        Game.Look("dart");
        Game.Trigger();
        Assert.Contains("Billing: full-price offer refused", Log.ToString());
        Assert.DoesNotContain("discount offer", Log.ToString());

        // Setting the stub's unlocked flag hides the price sign within 0.1 s.
        Find("Billing").GetComponent<OpenIABTest>().unlocked = true;
        Game.Wait(0.1f);
        Assert.False(Shows("Price"));
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Build();
        Game.Wait(2);
        Game.Look("exit");
        Assert.False(Application.hasQuit);
        Game.Trigger();
        Assert.True(Application.hasQuit);
    }
}
