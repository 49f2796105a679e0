/*
 * Gives the tests one entry point into the game. Start resets printing and the random seed before
 * passing the arguments to Program.Start. Run feeds each command in turn to Program.Command. The
 * properties read GameManager, the clock and the active scene back. Since Engine and
 * GameManager.Instance are static, test parallelization is turned off for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example does: its scenes, the stand-in's frames and typed commands.</summary>
static class Game
{
    /// <summary>
    /// This overload lets callers build the arguments with LINQ, such as Concat, and pass the
    /// sequence straight in.
    /// </summary>
    public static void Start(System.Collections.Generic.IEnumerable<string> args) => Start(args.ToArray());

    public static void Start(params string[] args)
    {
        Engine.printing = false;
        // A fixed seed of 1 makes random choices repeat from run to run, so timed asserts stay
        // stable.
        Random.InitState(1);
        Program.Start(args);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    public static GameManager State => GameManager.Instance;

    public static float Time => UnityEngine.Time.time;

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>
    /// Finds the object by its name, then takes that object's component of type T.
    /// </summary>
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
