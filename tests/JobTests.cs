// The game's jobs, played through the start's commands; one class, as the stand-in's state is static.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Collects everything written to the console, so tests can search the Debug.Log and LogError
    /// messages. xUnit builds a new instance per test, so each test starts with an empty log.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests() => Console.SetOut(log);

    static string Play(params string[] commands)
    {
        // Start resets the static engine state and rebuilds the home screen, so every Play begins
        // there, whatever earlier tests left behind.
        var line = Program.Start();
        foreach (var command in commands) line = Program.Run(command);
        return line;
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void HomeScreenStartsWithOnlyTheHomeMenu()
    {
        // Only these five are active. The info panels and ReturnToMainMenuButton exist but must be
        // hidden at start.
        Assert.Equal("scene 0, time 1: HomeScreen, HomeScreenMenu, PongButton, PELLERENInfoButton, ExitButton", Program.Start());
    }

    [Fact]
    public void InfoMenuOpensItsPanelsAndReturnsHome()
    {
        var home = Program.Start();
        // EndsWith also checks the order, since the line lists objects in the order they were
        // built.
        Assert.EndsWith("HomeScreen, InfoMenu, SafetyButton, ContractButton, ReturnToMainMenuButton", Program.Run("click PELLERENInfoButton"));
        Assert.Contains("SafetyRules", Program.Run("click SafetyButton"));
        Assert.Contains("Contract, ReturnToMainMenuButton", Program.Run("click ContractButton"));
        // Returning reloads scene 0, so the line must match the fresh start exactly.
        Assert.Equal(home, Program.Run("click ReturnToMainMenuButton"));
    }

    [Fact]
    public void HomeScreenOpensThePongMenuOrQuits()
    {
        Assert.StartsWith("scene 1", Play("click PongButton"));
        Assert.Equal("quit", Play("click ExitButton"));
    }

    [Fact]
    public void PongMenuFreezesTimeAndOpensTheScenes()
    {
        // Opening settings is expected to set timeScale to 0.
        Assert.StartsWith("scene 1, time 0", Play("click PongButton", "click OpenSettingsButton"));
        Assert.StartsWith("scene 0", Program.Run("click HomeScreenButton"));
        // LoadGame2 to LoadGame4 each load the scene of the same number, at normal time.
        for (var players = 2; players <= 4; players++)
            Assert.StartsWith($"scene {players}, time 1", Play("click PongButton", $"click LoadGame{players}Button"));
    }

    [Fact]
    public void SettingsOverlaysSwapTheReturnButtons()
    {
        var menu = Play("click PongButton");
        Assert.EndsWith("ExitButton, ReturnMainMenuButton", menu);
        // The overlay replaces ReturnMainMenuButton with ReturnToSettings, and returning must give
        // back the menu line unchanged.
        Assert.EndsWith("ExitButton, KeybindsScreen, ReturnToSettings", Program.Run("click KeybindsButton"));
        Assert.Equal(menu, Program.Run("click ReturnToSettings"));
        Assert.EndsWith("ExitButton, CreditsScreen, ReturnToSettings", Program.Run("click CreditsButton"));
        Assert.Equal(menu, Program.Run("click ReturnToSettings"));
        Assert.StartsWith("scene 0", Program.Run("click ReturnMainMenuButton"));
        Assert.Equal("quit", Play("click PongButton", "click ExitButton"));
    }

    // A goal costs the logged player a life; the first label at 0 freezes time behind that player's Lost panel.
    void PlayMatchToTheEnd(int players)
    {
        var line = Play("click PongButton", $"click LoadGame{players}Button");
        // Steps one frame at a time, at most 100 frames, until the first goal is logged.
        for (var frame = 0; frame < 100 && !log.ToString().Contains("loses"); frame++) line = Program.Run("wait 1");
        // The logged digit names the player who lost a life, e.g. "Player 2 loses a life" gives 2.
        var loser = Regex.Match(log.ToString(), @"Player (\d) loses a life").Groups[1].Value;
        Assert.Single(Regex.Matches(line, "'24'"));
        Assert.Contains($"Player{loser}Text '24'", line);
        // Time freezes at the first zero, and movement is scaled by timeScale, so the extra frames
        // change nothing after that.
        line = Program.Run("wait 3000");
        var lost = Regex.Match(line, @"Player(\d)Text '0'").Groups[1].Value;
        // Expects frozen time, a visible ReturnMenuButton, and that player's Lost panel just
        // before their label.
        Assert.Matches($"time 0: .*ReturnMenuButton.*Lost{lost}, Player{lost}Text '0'", line);
        Assert.Single(Regex.Matches(line, "Lost"));
        Assert.StartsWith("scene 0", Program.Run("click ReturnMenuButton"));
        // Alpha1 during a match quits the program.
        Assert.Equal("quit", Play("click PongButton", $"click LoadGame{players}Button", "key Alpha1"));
    }

    [Fact]
    public void TwoPlayerMatchIsPlayedToTheEnd() => PlayMatchToTheEnd(2);

    [Fact]
    public void FourPlayerMatchIsPlayedToTheEnd() => PlayMatchToTheEnd(4);

    [Fact]
    public void BothLabelsAtZeroShowOnlyLost2()
    {
        Play("click PongButton", "click LoadGame2Button");
        // Both labels reach 0 in the same frame.
        Find<TextMeshProUGUI>("Player1Text").text = Find<TextMeshProUGUI>("Player2Text").text = "0";
        var line = Program.Run("wait 1");
        // Player 2's Lost panel is shown, and Player 1's stays hidden.
        Assert.Contains("Lost2", line);
        Assert.DoesNotContain("Lost1", line);
    }

    [Fact]
    public void PlayerScoredOutsideThePlayersIsAnErrorAndChangesNothing()
    {
        Play("click PongButton", "click LoadGame3Button");
        var manager = Find<GameManager>("GameManager");
        // With three players only indexes 1 to 3 are valid, so 0 and 4 each log one error and
        // leave every score at 25.
        manager.PlayerScored(0);
        manager.PlayerScored(4);
        Assert.Equal(2, Regex.Matches(log.ToString(), "Error: Player index not defined").Count);
        Assert.All(manager.playerDatas, data => Assert.Equal(25, data.Score));
    }

    [Fact]
    public void OnlyTheBallCountsInAGoal()
    {
        Play("click PongButton", "click LoadGame3Button", "axis hor1 -1");
        // The ball is stopped at the centre, so only the bottom paddle moves, pushed left by hor1.
        Find<Ball>("Ball").rb.velocity = Vector2.zero;
        var line = Program.Run("wait 100");
        // At x -10.1 the 2-wide paddle spans -11.1 to -9.1 and overlaps the left goal's -10 to -9,
        // yet no life may be lost.
        Assert.Contains("player3Paddle (-10.1, -4), player3Goal", line);
        Assert.DoesNotContain("'24'", line);
    }

    [Fact]
    public void BallLaunchesDiagonallyPausesAndTakesTheSpeedKeys()
    {
        Play("click PongButton", "click LoadGame2Button");
        var ball = Find<Ball>("Ball");
        // The launch is at speed 10 on both axes.
        Assert.Equal(new[] { 10f, 10f }, new[] { Math.Abs(ball.rb.velocity.x), Math.Abs(ball.rb.velocity.y) });
        var paused = Program.Run("key P");
        Assert.Matches("time 0: .*PauseMenu, ReturnMenuButton", paused);
        // While time is 0, frames must change nothing.
        Assert.Equal(paused, Program.Run("wait 5"));
        Assert.Matches("time 1: (?!.*PauseMenu)", Program.Run("key Escape"));
        // Alpha3 to Alpha9 map in order to these speeds, e.g. Alpha3 gives 5 and Alpha9 gives 50.
        var speeds = new[] { 5f, 8, 10, 13, 15, 25, 50 };
        for (var key = 3; key <= 9; key++)
        {
            Program.Run("key Alpha" + key);
            Assert.Equal(speeds[key - 3], ball.speed);
        }
        // Pausing again shows ReturnMenuButton, so Find can reach it for the click.
        Program.Run("key P");
        Assert.StartsWith("scene 0", Program.Run("click ReturnMenuButton"));
    }

    [Fact]
    public void NewSpeedWaitsForTheLaunchFromTheStartAfterAGoal()
    {
        var line = Play("click PongButton", "click LoadGame2Button", "key Alpha9");
        var ball = Find<Ball>("Ball");
        // The new speed leaves the current flight at 10.
        Assert.Equal(10, Math.Abs(ball.rb.velocity.x));
        for (var frame = 0; frame < 100 && !line.Contains("'24'"); frame++) line = Program.Run("wait 1");
        // After the first goal the ball is back at the centre and launched at 50 on both axes.
        Assert.Contains("Ball (0, 0)", line);
        Assert.Equal(new[] { 50f, 50f }, new[] { Math.Abs(ball.rb.velocity.x), Math.Abs(ball.rb.velocity.y) });
    }

    [Fact]
    public void PaddlesMoveOnTheirAxesKeepingTheOtherVelocity()
    {
        Play("click PongButton", "click LoadGame4Button");
        var bodies = Enumerable.Range(1, 4).Select(player => Find<Paddle>($"player{player}Paddle").rb).ToArray();
        // These preset velocities on the other axis must survive the axis input.
        bodies[0].velocity = new Vector2(3, 0);
        bodies[2].velocity = new Vector2(0, 3);
        // Each command runs one frame, and axes persist, so all four axes are in effect by the
        // end.
        foreach (var command in new[] { "axis Vertical 1", "axis Vertical2 -1", "axis hor1 1", "axis hor2 -1" }) Program.Run(command);
        // Pairs are x, y per player. The left and right paddles take 5 times their Vertical axis
        // on y, and the bottom and top ones 5 times their hor axis on x, e.g. Vertical 1 gives
        // player 1 (3, 5).
        Assert.Equal(new[] { 3f, 5, 0, -5, 5, 3, -5, 0 }, bodies.SelectMany(body => new[] { body.velocity.x, body.velocity.y }));
    }
}
