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
}
