// The start: plays the Unity player's part for MainScript. It builds the scene "Menu", runs its
// frames, and reads one command a line: a public MainScript handler's name (a button tap),
// "Escape" (the back key) or "wait SECONDS"; it prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static readonly string[] Canvases = { "CanvasStart", "CanvasGO", "CanvasChe", "CanvasSong", "CanvasPlay", "CanvasGuide", "CanvasNen", "CanvasQuit" };
    private static readonly string[] Texts = { "TextGO", "EasyGO", "HardGO", "ScoreGO" };
    private static readonly Sprite Black = new Sprite("Black"), White = new Sprite("White"), Tran = new Sprite("Tran"), Blue = new Sprite("Blue"),
        Red = new Sprite("Red"), Green = new Sprite("Green"), PlayGame = new Sprite("PlayGame"), PlayGameGach = new Sprite("PlayGameGach");

    public static void Main()
    {
        Start();
        Console.WriteLine(ScreenText());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            if (!Execute(line.Trim())) Console.WriteLine("unknown command: " + line);
            if (!Application.hasQuit) Console.WriteLine(ScreenText());
        }
    }

    /// <summary>Registers the builder of the scene "Menu", loads it and runs its first frame.</summary>
    public static void Start()
    {
        SceneManager.Register("Menu", BuildMenu);
        SceneManager.LoadScene("Menu");
        PlayerLoop.RunFrame();
    }

    /// <summary>Runs one command and the frames it takes; false when the command is unknown.</summary>
    public static bool Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--) PlayerLoop.RunFrame();
            return true;
        }
        if (command == "Escape")
        {
            Input.Press(KeyCode.Escape);
        }
        else
        {
            MethodInfo handler = typeof(MainScript).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (handler == null) return false;
            handler.Invoke(GameObject.Find("Main").GetComponent<MainScript>(), null);
        }
        PlayerLoop.RunFrame();
        return true;
    }

    /// <summary>The enabled canvases, the board top row first, and the game-over sprites and texts.</summary>
    public static string ScreenText()
    {
        List<string> lines = new List<string> { "canvases: " + string.Join(" ", Canvases.Where(c => GameObject.Find(c).GetComponent<Canvas>().enabled)) };
        for (int row = 13; row > 0; row -= 4)
        {
            lines.Add(string.Join(" ", Enumerable.Range(row, 4).Select(i => SpriteOf("Button" + i).PadRight(5))));
        }
        lines.Add("ButtonPlayGame: " + SpriteOf("ButtonPlayGame") + "  ImageGO: " + SpriteOf("ImageGO"));
        lines.Add(string.Join("  ", Texts.Select(t => t + ": " + GameObject.Find(t).GetComponent<Text>().text)));
        return string.Join(Environment.NewLine, lines);
    }

    private static string SpriteOf(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().sprite.name;
    }

    /// <summary>The scene "Menu": its canvases, tiles, images, texts, and the object holding the sounds and the script.</summary>
    private static void BuildMenu()
    {
        foreach (string name in Canvases) new GameObject(name).AddComponent<Canvas>();
        for (int i = 1; i <= 16; i++) new GameObject("Button" + i).AddComponent<Image>().sprite = White;
        new GameObject("ButtonPlayGame").AddComponent<Image>();
        new GameObject("ImageGO").AddComponent<Image>();
        foreach (string name in Texts) new GameObject(name).AddComponent<Text>();

        GameObject main = new GameObject("Main");
        for (int i = 0; i <= 60; i++) main.AddComponent<AudioSource>().name = "note" + i;
        foreach (string name in new[] { "click", "finish", "fail", "best" }) main.AddComponent<AudioSource>().name = name;
        MainScript script = main.AddComponent<MainScript>();
        script.BlackS = Black;
        script.WhiteS = White;
        script.TranS = Tran;
        script.BlueS = Blue;
        script.RedS = Red;
        script.GreenS = Green;
        script.PlayGameS = PlayGame;
        script.PlayGameGachS = PlayGameGach;
    }
}
