// Plays the example's scenes through the stand-in, as the start does. The stand-in's state is global: no parallel tests.
using Environment;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play() => Scenes.Register();

    /// <summary>What the stand-in's speaker printed since the game started.</summary>
    public static StringWriter Speaker { get; private set; }

    public static GameObject Player => Scenes.Game.playerManager.Instance;

    public static void StartGame()
    {
        Console.SetOut(Speaker = new StringWriter());
        SceneManager.LoadScene(0, LoadSceneMode.Single);
        Commands.Run("start");
    }

    public static T Find<T>() => UnityEngine.Object.FindObjectsOfType<T>().SingleOrDefault();

    /// <summary>Sets the player at a ground point (at its height) and runs one frame, so the triggers there are entered.</summary>
    public static void StepIn(Vector3 ground)
    {
        Player.transform.position = ground + new Vector3(0, 5, 0);
        Engine.Step();
    }

    public static void Visit<T>() where T : Component => StepIn(Find<T>().transform.position);

    /// <summary>Steps into the trigger of a tile's edge, Up (0, 0, 1) or Right (1, 0, 0) and their opposites.</summary>
    public static void Cross(int row, int cell, Vector3 side) => StepIn(Scenes.CellCentre(row, cell) + side * 1.4f);

    public static BoxCollider Wall(int row, int cell, string edge) =>
        UnityEngine.Object.FindObjectsOfType<PlatformEdge>()
            .Single(e => e.tag == edge && e.GetComponentInParent<Platform>().Coordinates is var c && c.x == row && c.y == cell)
            .GetComponent<BoxCollider>();
}
