// The start: does Unity's part. Registers the menu (0) and game (1) scenes, loads the menu and runs frames on
// commands typed on standard input until Application.Quit or the end of input.
using System.Globalization;
using Environment;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0, LoadSceneMode.Single);
Console.WriteLine(Commands.Usage);
// Quit is checked before the next line is read, so nothing more is read after quit or exit;
// ReadLine's null at the end of input also ends the loop.
for (string line; !Application.QuitRequested && (line = Console.ReadLine()) != null;)
{
    var output = Commands.Run(line);
    if (output != "") Console.WriteLine(output);
}

public static class Commands
{
    public const string Usage = "menu: start | exit; game: move H V SECONDS [run] | scroll D | wait SECONDS | status | quit";

    /// <summary>Runs one command; answers with the status line, the usage for an unknown one, or nothing on quitting.</summary>
    public static string Run(string line)
    {
        // Runs of spaces give no empty words, so "move  1 0 2" still has four; a blank line gives
        // none, FirstOrDefault yields null and the usage is the answer.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture reads "0.5" the same on any locale; a malformed number throws
        // FormatException, caught below. The case patterns fix the word count, so each index
        // passed here exists.
        float Number(int i) => float.Parse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        try
        {
            // A verb of the other scene, or one with the wrong number of words, matches no case
            // and falls to the usage.
            switch (Scenes.Current, words.FirstOrDefault(), words.Length)
            {
                case (0, "start", 1):
                    Scenes.Menu.StartClick();
                    Engine.Step();
                    break;
                case (0, "exit", 1):
                    Scenes.Menu.ExitClick();
                    return "";
                // Five words match only when the fifth is "run"; "move 1 0 2 walk" gets the usage.
                case (1, "move", 4 or 5) when words.Length == 4 || words[4] == "run":
                    Hold(Number(1), Number(2), Number(3), words.Length == 5);
                    break;
                case (1, "scroll", 2):
                    // Engine.Step clears the wheel delta at the end of every frame, so the scroll
                    // lasts exactly this one frame.
                    Input.mouseScrollDelta = new Vector2(0, Number(1));
                    Engine.Step();
                    break;
                case (1, "wait", 2):
                    Engine.Step(Frames(Number(1)));
                    break;
                case (1, "status", 1):
                    break;
                case (1, "quit", 1):
                    Application.Quit();
                    return "";
                default:
                    return Usage;
            }
        }
        catch (FormatException)
        {
            return Usage;
        }
        return Status();
    }

    /// <summary>
    /// Whole frames of Engine.FrameTime: 1.5 seconds / 0.02 gives 75 frames; negative seconds give
    /// a negative count, and Step then runs no frame.
    /// </summary>
    private static int Frames(float seconds) => (int)MathF.Round(seconds / Engine.FrameTime);

    /// <summary>
    /// Axes are clamped to -1..1, and Run is a button value of 1 or 0; afterwards all three return
    /// to 0, so no movement carries into the next command.
    /// </summary>
    private static void Hold(float horizontal, float vertical, float seconds, bool run)
    {
        Input.Set("Horizontal", Math.Clamp(horizontal, -1, 1));
        Input.Set("Vertical", Math.Clamp(vertical, -1, 1));
        Input.Set("Run", run ? 1 : 0);
        Engine.Step(Frames(seconds));
        foreach (var name in new[] { "Horizontal", "Vertical", "Run" }) Input.Set(name, 0);
    }

    /// <summary>The player's position, its cell and area, Walk and Run, the camera's position and size, the landmarks visited.</summary>
    public static string Status()
    {
        var players = Scenes.Game.playerManager;
        var player = players.Instance;
        var position = player.transform.position;
        // Inverse of Scenes.CellCentre: x gives the row and z the cell, each rounded to the
        // nearest tile; x = 41 gives 10.25, row 10.
        int row = (int)MathF.Round(position.x / Scenes.TileSize), cell = (int)MathF.Round(position.z / Scenes.TileSize);
        // No platform at that row and cell gives null, reported below as off the grid.
        var tile = UnityEngine.Object.FindObjectsOfType<Platform>().FirstOrDefault(t => t.Coordinates.x == row && t.Coordinates.y == cell);
        var animator = player.GetComponent<Animator>();
        var visited = new[] { ("Pozzo", players.IsPozzoVisited()), ("Ceppo", players.IsCeppoDiLegnoVisited()), ("Stagno", players.IsStagnoVisited()),
            ("Tomba", players.IsTombaVisited()), ("Baita", players.IsBaitaVisited()) }.Where(v => v.Item2).Select(v => v.Item1);
        return $"player {position} cell [{row}][{cell}] {tile?.Area ?? "off the grid"} walk {animator.GetBool("Walk")} run {animator.GetBool("Run")}"
               + $" | camera {Scenes.CameraRig.transform.position} size {Scenes.CameraRig.GetComponentInChildren<UnityEngine.Camera>().orthographicSize}"
               + $" | visited: {string.Join(", ", visited)}";
    }
}
