/*
 * Checks the border walls between areas. A crossing trigger opens its wall only once the previous
 * landmark is visited, and then places the next landmark at a fixed cell. Play.Cross steps just
 * past a tile's centre toward one edge, and Play.Wall finds that edge's collider by row, cell and
 * tag.
 */
using PointsOfInterest;
using UnityEngine;
using Xunit;

public class BorderTests
{
    private static readonly Vector3 Up = new(0, 0, 1), Right = new(1, 0, 0), Left = new(-1, 0, 0);

    [Fact]
    public void BordersOpenOnlyInOrderAndPlaceTheNextLandmark()
    {
        Play.StartGame();
        var players = Scenes.Game.playerManager;
        Play.Player.transform.position = Scenes.CellCentre(14, 1) + new Vector3(0, 5, 0);
        // Before the well is visited, walking right for 2 s stays blocked: the right wall of (14,
        // 1) is enabled, x stops within a narrow band, and no Ceppo is spawned.
        Commands.Run("move 1 0 2");
        Assert.True(Play.Wall(14, 1, "Right").enabled);
        Assert.InRange(Play.Player.transform.position.x, 57.5f, 57.9f);
        Assert.Null(Play.Find<CeppoDiLegno>());

        // Crosses one edge, then requires its wall to be off, the area flag to be set, and the
        // next landmark to sit at the given cell's centre.
        void Opens<T>(int row, int cell, Vector3 side, string edge, Func<bool> areaEntered, int pointRow, int pointCell) where T : Component
        {
            Play.Cross(row, cell, side);
            Assert.False(Play.Wall(row, cell, edge).enabled);
            Assert.True(areaEntered());
            Assert.Equal(Scenes.CellCentre(pointRow, pointCell), Play.Find<T>().transform.position);
        }

        Play.Visit<Pozzo>();
        Opens<CeppoDiLegno>(14, 2, Right, "Right", () => players.isAreaCeppoEntered, 20, 1);
        Play.Visit<CeppoDiLegno>();
        Opens<Stagno>(20, 3, Up, "Up", () => players.isAreaStagnoEntered, 20, 5);
        Play.Visit<Stagno>();
        Opens<Tomba>(15, 5, Left, "Left", () => players.isAreaTombaEntered, 10, 5);
        // Crossing on into area 4, or along the border, opens nothing again.
        Play.Cross(14, 5, Right);
        Play.Cross(15, 6, Left);
        Assert.True(Play.Wall(15, 6, "Left").enabled);
        Play.Visit<Tomba>();
        Opens<Baita>(10, 7, Up, "Up", () => players.isAreaBaitaEntered, 10, 9);
        Play.Cross(11, 7, Up);
        Assert.True(Play.Wall(11, 7, "Up").enabled);
        // Crossing on past the Baita border spawns no second Baita.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Baita>());
    }

    [Fact]
    public void AnEdgeWithNoRuleAndTheGridsOuterEdgesGetAWall()
    {
        Play.StartGame();
        // Edges with no opening rule and the outer edges at row 29 and cell 11 keep an enabled
        // wall.
        Play.Cross(15, 0, Left);
        Assert.True(Play.Wall(15, 0, "Left").enabled);
        Play.Cross(29, 0, Right);
        Assert.True(Play.Wall(29, 0, "Right").enabled);
        Play.Cross(0, 11, Up);
        Assert.True(Play.Wall(0, 11, "Up").enabled);
    }
}
