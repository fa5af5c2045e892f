/*
 * Checks scene loading, grid building, the player's start, movement and the camera through Play
 * and the Commands and Engine helpers. Most tests call Play.StartGame to load scene 0 and run the
 * start command; one loads scene 1 directly so it can change the grid before its first frame.
 */
using Environment;
using PointsOfInterest;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    [Fact]
    public void MenuStartLoadsTheGameSceneAndExitQuits()
    {
        Play.StartGame();
        // 30 row objects carry the Rows tag; at 12 cells each, the full grid holds the 360 tiles
        // checked below.
        Assert.Equal(30, GameObject.FindGameObjectsWithTag("Rows").Length);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MenuManager>());

        // Reloading scene 0 brings back the menu, whose exit command sets
        // Application.QuitRequested.
        SceneManager.LoadScene(0, LoadSceneMode.Single);
        Assert.False(Application.QuitRequested);
        Commands.Run("exit");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void EveryCellHoldsOneRandomTileWithItsCoordinatesAndArea()
    {
        Play.StartGame();
        var tiles = UnityEngine.Object.FindObjectsOfType<Platform>();
        Assert.Equal(360, tiles.Select(t => (t.Coordinates.x, t.Coordinates.y)).Distinct().Count());
        Assert.All(tiles, t => Assert.Equal(Scenes.CellCentre(t.Coordinates.x, t.Coordinates.y), t.transform.position));
        Assert.All(tiles, t => Assert.Equal(Scenes.AreaOf(t.Coordinates.x, t.Coordinates.y), t.Area));
        // Tiles are drawn at random from exactly two kinds, told apart by name.
        Assert.Equal(2, tiles.Select(t => t.name).Distinct().Count());
    }

    [Fact]
    public void AGridOfFewerRowsIsFilledAndItsLastRowsRightEdgeGetsAWall()
    {
        Scenes.Register();
        var stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        SceneManager.LoadScene(1, LoadSceneMode.Single);
        // Untagging the last row before the first frame makes the grid build with 29 rows (29 × 12
        // = 348 tiles) and log no error, and row 28's right edge still gets a wall.
        GameObject.FindGameObjectsWithTag("Rows")[29].tag = "Untagged";
        Engine.Step();
        Console.SetError(stderr);
        Assert.Equal("", errors.ToString());
        Assert.Equal(29 * 12, UnityEngine.Object.FindObjectsOfType<Platform>().Length);
        Play.Cross(28, 0, new Vector3(1, 0, 0));
        Assert.True(Play.Wall(28, 0, "Right").enabled);
    }

    [Fact]
    public void PlayerStartsAboveTheFirstCellWithThePozzoAtItsPointAndTheCameraOnIt()
    {
        Play.StartGame();
        Assert.Equal(new Vector3(0, 5, 0), Play.Player.transform.position);
        Assert.Equal(Scenes.CellCentre(2, 1), Play.Find<Pozzo>().transform.position);
        Assert.Same(Play.Player.transform, Scenes.CameraRig.target);
    }

    [Fact]
    public void RunningCoversThreeTimesTheWalkTurningIsCappedAndTheAnimatorFollows()
    {
        Play.StartGame();
        var animator = Play.Player.GetComponent<Animator>();
        Commands.Run("move 0 1 1");
        var walked = Play.Player.transform.position.z;
        // One second of walking forward covers 2 units, a walk speed of 2 per second; running then
        // covers 6.
        Assert.Equal(2, walked, 0.01);
        Assert.True(animator.GetBool("Walk"));
        Assert.False(animator.GetBool("Run"));

        Commands.Run("move 0 1 1 run");
        Assert.Equal(3, (Play.Player.transform.position.z - walked) / walked, 0.01);
        Assert.True(animator.GetBool("Run"));

        Commands.Run("move 1 0 0.1");
        // After 0.1 s the heading has turned 36 degrees toward +x, a rate of 360 degrees per
        // second.
        Assert.Equal(MathF.Sin(36 * MathF.PI / 180), Play.Player.transform.forward.x, 0.01);
        Commands.Run("wait 0.02");
        Assert.False(animator.GetBool("Walk"));
        Assert.False(animator.GetBool("Run"));
    }

    [Fact]
    public void CameraFollowsOnTheGroundAtItsHeightAndZoomStaysWithinTwoAndTen()
    {
        Play.StartGame();
        Commands.Run("move 0 1 1");
        Commands.Run("wait 2");
        var camera = Scenes.CameraRig.transform.position;
        // After 2 s the rig sits over the player's ground point at height 10.
        Assert.Equal(new Vector3(0, 10, 2), camera);

        var lens = Scenes.CameraRig.GetComponentInChildren<UnityEngine.Camera>();
        Commands.Run("scroll 3");
        // Zoom starts at 5 and scrolling adds to it: 5 + 3 = 8, then 11 is clamped to 10, and 10 −
        // 20 is clamped to 2.
        Assert.Equal(8, lens.orthographicSize);
        Commands.Run("scroll 3");
        Assert.Equal(10, lens.orthographicSize);
        Commands.Run("scroll -20");
        Assert.Equal(2, lens.orthographicSize);
    }
}
