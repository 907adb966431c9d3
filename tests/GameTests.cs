/*
 * Plays the game end to end through Program.Execute and the engine's player loop, then asserts on
 * tile sprites, texts, enabled canvases, PlayerPrefs and the lines the engine classes print
 * ("[sound] …", "[ad] …", "[share] …"). Each test begins with Program.Start, which rebuilds the
 * scene "Menu" and runs one frame. Prefs set before Start act as saved state from an earlier run.
 * Helpers read the board as rows of four tiles, Button1–4 at the bottom up to Button13–16 at the
 * top.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, each through the scene "Menu" that example/Program.cs builds and the
/// engine stand-in's player loop, driving MainScript's handlers as the start does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Holds everything printed during one test; assertions match consecutive printed lines joined
    /// by "\n".
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance per test, so this setup runs before every test.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        // Clears and rewrites PlayerPrefs.txt so Start stores its defaults rather than reading an
        // earlier test's values.
        PlayerPrefs.DeleteAll();
        // A test that ends while paused would otherwise leave the clock stopped for the next one.
        Time.timeScale = 1;
    }

    private static void Run(params string[] commands)
    {
        // The command is the failure message, so a misspelled handler name fails the test instead
        // of being skipped.
        foreach (string command in commands) Assert.True(Program.Execute(command), command);
    }

    private static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }

    private static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    private static string[] Enabled() { return Program.Canvases.Where(c => GameObject.Find(c).GetComponent<Canvas>().enabled).ToArray(); }

    /// <summary>
    /// Tiles first to first+3 form one row. For example, BlackTiles(5) returns [6] when only
    /// Button6 in the second row from the bottom is black.
    /// </summary>
    private static int[] BlackTiles(int first) { return Enumerable.Range(first, 4).Where(i => SpriteOf("Button" + i) == "Black").ToArray(); }

    /// <summary>Taps the black tiles of the tapping row, row after row, while it has any (the first song has 162 rows).</summary>
    private static void PlayRows(int rows = 170)
    {
        // Stops early once the tapping row has no black tile, as after a finish or a fail. Each
        // pass waits 0.1 s, which is Round(0.1 × 60) = 6 frames.
        for (int row = 0; row < rows && BlackTiles(5).Length > 0; row++)
        {
            // Each tap runs its own frame, so the two tiles of a two-tile row are tapped one frame
            // apart.
            foreach (int tile in BlackTiles(5)) Run("Button" + tile + "Click");
            Run("wait 0.1");
        }
    }

    /// <summary>Plays rows until the tapping row holds two black tiles.</summary>
    private static void PlayToTwoTileRow()
    {
        // The 20-row cap bounds the search if no two-tile row turns up soon.
        for (int row = 0; row < 20 && BlackTiles(5).Length == 1; row++) PlayRows(1);
    }

    [Fact]
    public void StartStoresDefaultsDrawsTheFirstBoardAndRestoresTheLastSong()
    {
        Program.Start();
        // Start stores these defaults when the prefs are empty.
        Assert.Equal(new[] { 1, 1, 9999, 9999, 1 }, new[] { "PlayGame", "BaiChon", "HighScoreEasy", "HighScoreHard", "SoLanPlay" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "CanvasStart" }, Enabled());
        // The first board has one black tile in each of the rows above the bottom, Button6 in the
        // tapping row, and an empty bottom row.
        Assert.Equal(new[] { 6 }, BlackTiles(5));
        Assert.Single(BlackTiles(9));
        Assert.Single(BlackTiles(13));
        Assert.Empty(BlackTiles(1));

        PlayerPrefs.SetInt("BaiChon", 3);
        Program.Start();
        // Each Start counts one more play.
        Assert.Equal(2, PlayerPrefs.GetInt("SoLanPlay"));
        Run("EasyClick", "Button6Click", "wait 0.1");
        // With song 3 chosen, the first tap sounds note47 and then note17.
        Assert.Contains("[sound] note47\n[sound] note17\n", output.ToString());
    }

    [Fact]
    public void ChosenSongIsPlayedAndRemembered()
    {
        Program.Start();
        Run("MoreSongClick");
        Assert.Contains("CanvasSong", Enabled());
        Run("Button2CC", "EasyClick");
        Assert.DoesNotContain("CanvasSong", Enabled());
        Assert.Equal(2, PlayerPrefs.GetInt("BaiChon"));
        // Entry 205 of the second song, "mlE", holds the keyboard's top note.
        PlayRows(206);
        Assert.Contains("[sound] note60\n[sound] note48\n[sound] note22\n", output.ToString());
    }

    [Fact]
    public void EasyGameToTheEndKeepsTheLowerBestTime()
    {
        Program.Start();
        Run("EasyClick");
        PlayRows();
        Assert.Equal("FINISH!", TextOf("TextGO"));
        Assert.Equal("Green", SpriteOf("ImageGO"));
        int best = PlayerPrefs.GetInt("HighScoreEasy");
        // Any value below the 9999 default shows a new record was stored.
        Assert.InRange(best, 1, 9998);
        Assert.Equal(best.ToString(), TextOf("ScoreGO"));
        Assert.Equal("BEST EASY: " + best, TextOf("EasyGO"));
        Assert.Contains("[sound] best", output.ToString());
        Assert.DoesNotContain("CanvasGO", Enabled());
        // The game-over canvas appears only after a further 60 frames.
        Run("wait 1");
        Assert.Equal(new[] { "CanvasGO" }, Enabled());

        // A slower finish keeps the old record and plays the plain finish sound.
        PlayerPrefs.SetInt("HighScoreEasy", 1);
        Program.Start();
        // Clears the output so the first game's "best" sound cannot satisfy the checks below.
        output.GetStringBuilder().Clear();
        Run("EasyClick");
        PlayRows();
        Assert.Equal("FINISH!", TextOf("TextGO"));
        Assert.Equal(1, PlayerPrefs.GetInt("HighScoreEasy"));
        Assert.Contains("[sound] finish", output.ToString());
        Assert.DoesNotContain("[sound] best", output.ToString());
    }

    [Fact]
    public void TwoTileRowNeedsBothTilesWithinTheWindow()
    {
        Program.Start();
        Run("EasyClick");
        PlayToTwoTileRow();
        int[] pair = BlackTiles(5);
        // The second tap hits a tile already tapped, 6 frames after the first.
        Run("Button" + pair[0] + "Click", "wait 0.1", "Button" + pair[0] + "Click");
        // Only pair[1] is still black, so the first tap took pair[0] and the repeat tap did not
        // restore it.
        Assert.Equal(pair, BlackTiles(5).Concat(new[] { pair[0] }).OrderBy(i => i));
        Assert.Contains("[sound] fail", output.ToString());

        // Half a row left past 0.2 s fails on the tile not tapped.
        Program.Start();
        output.GetStringBuilder().Clear();
        Run("EasyClick");
        PlayToTwoTileRow();
        pair = BlackTiles(5);
        Run("Button" + pair[0] + "Click", "wait 0.1");
        Assert.DoesNotContain("[sound] fail", output.ToString());
        // 0.3 s have now passed since the first tap of the pair.
        Run("wait 0.2");
        Assert.Contains("[sound] fail", output.ToString());
        // The untapped tile may be caught in either phase of its blink.
        Assert.Contains(SpriteOf("Button" + pair[1]), new[] { "Red", "Black" });
    }

    [Fact]
    public void HardGameKeepsItsBestTimeApartFromEasy()
    {
        Program.Start();
        Run("HardClick");
        Assert.Contains("CanvasChe", Enabled());
        PlayRows();
        Assert.Equal("FINISH!", TextOf("TextGO"));
        Assert.InRange(PlayerPrefs.GetInt("HighScoreHard"), 1, 9998);
        // A hard game leaves the easy record at its default.
        Assert.Equal(9999, PlayerPrefs.GetInt("HighScoreEasy"));
    }

    [Fact]
    public void WhiteTileFailsWithThePercentageBlinksAndEndsTheGame()
    {
        Program.Start();
        Run("EasyClick");
        PlayRows(17);
        int white = Enumerable.Range(5, 4).Except(BlackTiles(5)).First();
        Run("Button" + white + "Click");
        Assert.Equal("FAIL!", TextOf("TextGO"));
        // 17 of the 162 rows is about 10.5, shown as "10%".
        Assert.Equal("10%", TextOf("ScoreGO"));
        Assert.Contains("[sound] fail", output.ToString());
        // Samples the tile every 3 frames (0.05 × 60), four times; both colours must appear.
        string[] blinks = Enumerable.Range(0, 4).Select(_ => { Run("wait 0.05"); return SpriteOf("Button" + white); }).ToArray();
        Assert.Equal(new[] { "Red", "White" }, blinks.Distinct().OrderBy(s => s));
        Run("wait 1");
        Assert.Equal(new[] { "CanvasGO" }, Enabled());
    }

    [Fact]
    public void FirstTapOnAWhiteTileStartsAndFailsAtOnce()
    {
        Program.Start();
        // The first tap lands on a white tile before any black one.
        Run("EasyClick", "Button5Click");
        Assert.Contains("[sound] fail", output.ToString());
        Assert.Equal("0%", TextOf("ScoreGO"));
        Assert.DoesNotContain("CanvasGuide", Enabled());
    }

    [Fact]
    public void EscapePausesTheGameClockUntilEscapeOrResume()
    {
        Program.Start();
        // Button6 is the black tile of the first tapping row, so this tap starts the game before
        // Escape pauses it.
        Run("EasyClick", "Button6Click", "Escape");
        Assert.Contains("CanvasQuit", Enabled());
        MainScript script = GameObject.Find("Main").GetComponent<MainScript>();
        float played = script.TongTG;
        Run("wait 1");
        // TongTG does not grow while the quit canvas is open.
        Assert.Equal(played, script.TongTG);
        Run("Escape", "wait 1");
        Assert.DoesNotContain("CanvasQuit", Enabled());
        // 60 frames at 1/60 s each add close to one second once a second Escape closes the canvas.
        Assert.True(script.TongTG > played + 0.9f);

        Run("Escape", "ResumeClick");
        Assert.DoesNotContain("CanvasQuit", Enabled());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayReloadsWithTimeRunningAndHomeQuits()
    {
        Program.Start();
        Run("EasyClick", "Escape", "RePlayClick");
        Assert.Equal(new[] { "CanvasStart" }, Enabled());
        Assert.Equal(1, Time.timeScale);
        // Start counted one play and the reload counted another.
        Assert.Equal(2, PlayerPrefs.GetInt("SoLanPlay"));
        Run("HomeClick");
        // "[quit]" must be the last thing printed.
        Assert.EndsWith("[quit]\n", output.ToString());
    }

    [Fact]
    public void PlayGameSwitchTurnsSignInOffAndOn()
    {
        PlayerPrefs.SetInt("PlayGame", 0);
        Program.Start();
        // With sign-in off, Start neither signs in nor shows the other sprite.
        Assert.Equal("PlayGame", SpriteOf("ButtonPlayGame"));
        Assert.DoesNotContain("[play games] signed in", output.ToString());
        Run("PlayGameClick");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayGame"));
        Assert.Equal("PlayGameGach", SpriteOf("ButtonPlayGame"));
        Assert.Contains("[play games] signed in", output.ToString());
        Run("PlayGameClick");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayGame"));
        Assert.Equal("PlayGame", SpriteOf("ButtonPlayGame"));
    }

    [Fact]
    public void TopSignsInAndShowsBothBestTimes()
    {
        PlayerPrefs.SetInt("PlayGame", 0);
        PlayerPrefs.SetInt("HighScoreEasy", 321);
        Program.Start();
        Run("TopClick");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayGame"));
        Assert.Equal("PlayGameGach", SpriteOf("ButtonPlayGame"));
        // Both boards are printed after sign-in; the hard record still holds its 9999 default.
        Assert.Contains("[play games] signed in\n[leaderboard] LEADERBOARD_ID_EASY 321\n[leaderboard] LEADERBOARD_ID_HARD 9999\n", output.ToString());
    }

    [Fact]
    public void AchievementIsReportedOnceAndOnlyWhenSignedIn()
    {
        PlayerPrefs.SetInt("PlayGame", 0);
        PlayerPrefs.SetInt("SoLanPlay", 10);
        Program.Start();
        // Ten plays with sign-in off report nothing.
        Assert.DoesNotContain("[achievement]", output.ToString());

        PlayerPrefs.SetInt("PlayGame", 1);
        Program.Start();
        Assert.Contains("[achievement] ACHIEVEMENT_ID_1 100\n", output.ToString());
        // Un1 records that the achievement was sent, so the reload below does not send it again.
        Assert.Equal(1, PlayerPrefs.GetInt("Un1"));
        output.GetStringBuilder().Clear();
        Run("RePlayClick");
        Assert.DoesNotContain("[achievement]", output.ToString());
    }

    [Fact]
    public void InterstitialOnEveryThirdLoadBannerOnTheOthers()
    {
        // Start raises the count to 3, which shows the interstitial; the reload makes it 4, which
        // shows the banner.
        PlayerPrefs.SetInt("SoLanPlay", 2);
        Program.Start();
        Assert.Contains("[ad] interstitial", output.ToString());
        Assert.DoesNotContain("[ad] banner", output.ToString());
        output.GetStringBuilder().Clear();
        Run("RePlayClick");
        Assert.Contains("[ad] banner", output.ToString());
        Assert.DoesNotContain("[ad] interstitial", output.ToString());
    }

    [Fact]
    public void ShareHandsTheChooserAPlainTextIntent()
    {
        Program.Start();
        Run("ShareClick");
        // The chooser titled "Share Via" wraps a send intent with plain-text type, subject and
        // store text.
        Assert.Contains("[share] Share Via: text/plain, subject \"Piano Go\", text \"Get Piano Go On GooglePlay: market://details?id=com.example.pianogo", output.ToString());
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStore()
    {
        Program.Start();
        Run("RateClick", "MoreGameClick");
        // Rate opens the game's store page and More Games opens the developer's page.
        Assert.Contains("[open] market://details?id=com.example.pianogo\n", output.ToString());
        Assert.Contains("[open] https://play.google.com/store/apps/developer?id=Sample+Studio\n", output.ToString());
    }
}
