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
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    private static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Execute(command), command);
    }

    private static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }

    private static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    private static string[] Enabled()
    {
        string[] canvases = { "CanvasStart", "CanvasGO", "CanvasChe", "CanvasSong", "CanvasPlay", "CanvasGuide", "CanvasNen", "CanvasQuit" };
        return canvases.Where(c => GameObject.Find(c).GetComponent<Canvas>().enabled).ToArray();
    }

    private static int[] BlackTiles(int first) { return Enumerable.Range(first, 4).Where(i => SpriteOf("Button" + i) == "Black").ToArray(); }

    [Fact]
    public void StartStoresDefaultsDrawsTheFirstBoardAndRestoresTheLastSong()
    {
        Program.Start();
        Assert.Equal(new[] { 1, 1, 9999, 9999, 1 }, new[] { "PlayGame", "BaiChon", "HighScoreEasy", "HighScoreHard", "SoLanPlay" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "CanvasStart" }, Enabled());
        Assert.Equal(new[] { 6 }, BlackTiles(5));
        Assert.Single(BlackTiles(9));
        Assert.Single(BlackTiles(13));
        Assert.Empty(BlackTiles(1));

        PlayerPrefs.SetInt("BaiChon", 3);
        Program.Start();
        Assert.Equal(2, PlayerPrefs.GetInt("SoLanPlay"));
        Run("EasyClick", "Button6Click", "wait 0.1");
        Assert.Contains("[sound] note47\n[sound] note17\n", output.ToString());
    }
}
