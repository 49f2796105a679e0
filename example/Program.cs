// The host's part of the game: where Unity would load scene files and read the devices, this
// creates the GameManager, builds the scenes (Scenes.cs) and feeds typed commands as the player's input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
        Command("look");
    }

    /// <summary>
    /// Arguments: the scene to load (a SceneName, Intro by default), then GameManager fields as Field=value.
    /// </summary>
    public static void Start(params string[] args)
    {
        Scenes.Register();
        Engine.Reset();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        foreach (string arg in args[Math.Min(1, args.Length)..])
        {
            string[] pair = arg.Split('=');
            FieldInfo field = typeof(GameManager).GetField(pair[0]);
            field.SetValue(gameManager, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1]) : Convert.ChangeType(pair[1], field.FieldType));
        }
        var scene = Enum.Parse<DischargedGameScenes.SceneName>(args.Length > 0 ? args[0] : "Intro");
        Engine.Load(DischargedGameScenes.GetSceneFileName(scene));
    }

    /// <summary>
    /// move X Y (the Move action holds that value; move 0 0 lets go), interact (one press),
    /// wait SECONDS (runs the game that long), look (prints the scene, the GameManager and the screen).
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "move":
                var value = new Vector2(Number(1), Number(2));
                Engine.Input("Move", value, value.x != 0 || value.y != 0);
                break;
            case "interact":
                Engine.Input("Interact", 1f);
                break;
            case "wait":
                Engine.Run(Number(1));
                break;
            case "look":
                Engine.Look();
                foreach (FieldInfo field in typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    Console.WriteLine($"  GameManager.{field.Name} = {field.GetValue(GameManager.Instance)}");
                break;
            case "":
                break;
            default:
                Console.WriteLine($"unknown command: {line} (move X Y, interact, wait SECONDS, look)");
                break;
        }
    }
}
