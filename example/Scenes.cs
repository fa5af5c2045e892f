// The example's scenes, built in code as Unity would load them from the build settings: 0 is the menu, 1 the game.
// Art is nothing; clips are silent placeholders; fields that Unity's inspector would set are set by name, by reflection.
using System.Reflection;
using Camera;
using Constants;
using Environment;
using Events;
using Managers;
using Player;
using PointsOfInterest;
using UnityEngine;

public static class Scenes
{
    public const float TileSize = 4;
    /// <summary>
    /// Set by whichever builder ran last; Commands.Run picks its cases by it.
    /// </summary>
    public static int Current;
    public static MenuManager Menu;
    public static GameManager Game;
    /// <summary>
    /// Game and CameraRig are set only by the game build and stay null in the menu; Commands.Status
    /// reads both.
    /// </summary>
    public static CameraControl CameraRig;

    public static void Register()
    {
        // LoadScene with either index calls the builder registered here, so this must run before
        // the first load.
        Engine.Register(0, BuildMenu);
        Engine.Register(1, BuildGame);
    }

    /// <summary>Rows 0-14 and cells 0-3 are Area1, rows 15-29 cells 0-3 Area2, rows 15-29 cells 4-7 Area3, rows 0-14 cells 4-7 Area4, cells 8-11 Area5.</summary>
    public static string AreaOf(int row, int cell) =>
        cell >= 8 ? GameConstants.AREA5 : cell >= 4 ? row >= 15 ? GameConstants.AREA3 : GameConstants.AREA4 : row >= 15 ? GameConstants.AREA2 : GameConstants.AREA1;

    /// <summary>
    /// Row runs along x and cell along z, TileSize apart: row 20, cell 5 is (80, 0, 20).
    /// </summary>
    public static Vector3 CellCentre(int row, int cell) => new(TileSize * row, 0, TileSize * cell);

    private static void BuildMenu()
    {
        Current = 0;
        Menu = new GameObject("Menu").AddComponent<MenuManager>();
    }

    private static void BuildGame()
    {
        Current = 1;
        // 30 rows of 12 cells; each cell is tagged with its area by AreaOf and parented to a row
        // object carrying the rows tag.
        for (var r = 0; r < 30; r++)
        {
            var row = new GameObject("Row " + r) { tag = GameConstants.ROWS_TAG };
            for (var c = 0; c < 12; c++) Make("Cell " + c, row.transform, CellCentre(r, c)).tag = AreaOf(r, c);
        }

        // Each channel is a single instance that Wire hands to both its raisers and its listeners,
        // which is how they reach each other.
        var onChangingPlatform = ScriptableObject.CreateInstance<PlatformEventChannelSO>();
        var visited = ScriptableObject.CreateInstance<PointOfInterestChannelSO>();
        // These strings become field names, such as onAreaCeppoEntering and
        // onPozzoProximityEntering; Pozzo has no area channel and the Baita no proximity channel.
        var areas = new[] { "Ceppo", "Stagno", "Tomba", "Baita" }
            .Select(a => ("onArea" + a + "Entering", (object)ScriptableObject.CreateInstance<VoidEventChannelSO>())).ToArray();
        var proximity = new[] { "Pozzo", "Ceppo", "Stagno", "Tomba" }
            .Select(a => ("on" + a + "ProximityEntering", (object)ScriptableObject.CreateInstance<VoidEventChannelSO>())).ToArray();

        var spawnManager = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        Wire(spawnManager, ("platformsPrefabs", new[] { Tile("Platform A", onChangingPlatform), Tile("Platform B", onChangingPlatform) }),
            ("platformParent", new GameObject("Platforms")));

        // A prefab stays out of frames, physics and tag searches, so the player acts only as an
        // instance made from it.
        var player = Engine.Prefab("Player");
        player.tag = GameConstants.PLAYER;
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>().size = new Vector3(0.5f, 2, 0.5f);
        player.AddComponent<PlayerAnimation>().anim = player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerPointOfInterest>();

        CameraRig = Make("Camera Rig", null, new Vector3(0, 10, 0)).AddComponent<CameraControl>();
        Make("Main Camera", CameraRig.transform, new Vector3(0, 10, 0)).AddComponent<UnityEngine.Camera>();

        // Every landmark but the Baita has a wider trigger on a child that raises its proximity channel.
        GameObject Landmark<T>(string channelField, object onProximityEntering = null) where T : PointOfInterest, new()
        {
            var prefab = Engine.Prefab(typeof(T).Name);
            Trigger(prefab, 1);
            Wire(prefab.AddComponent<T>(), (channelField, visited));
            if (onProximityEntering == null) return prefab;
            // Make takes a world position; the prefab sits at the origin, so the child's offset is
            // zero and it stays centred on the landmark in every copy.
            var near = Make("Proximity", prefab.transform, default);
            // 1.9 units wide against the landmark's own 1, so the proximity channel is raised
            // before the landmark's trigger is reached.
            Trigger(near, 1.9f);
            Wire(near.AddComponent<PointOfInterestProximity>(), ("onProximityEntering", onProximityEntering));
            return prefab;
        }

        // The points below follow AreaOf: (2,1) is Area1, (20,1) Area2, (20,5) Area3, (10,5) Area4
        // and (10,9) Area5.
        GameObject SpawnPoint(string name, int row, int cell) => Make(name, null, CellCentre(row, cell));

        Game = new GameObject("GameManager").AddComponent<GameManager>();
        Game.spawnManager = spawnManager;
        Game.playerManager = Wire(new PlayerManager(), ("pointOfInterestVisitedEvent", visited));
        // The area channel pairs are spread in here and again into AudioManager below, so both get
        // the same instances.
        Wire(Game, [
            ("playerPrefab", player), ("cameraControl", CameraRig), ("onChangingPlatform", onChangingPlatform), .. areas,
            ("pozzoSpawnPoint", SpawnPoint("Pozzo point", 2, 1)), ("area2POISpawnPoint", SpawnPoint("Area2 point", 20, 1)),
            ("area3POISpawnPoint", SpawnPoint("Area3 point", 20, 5)), ("area4POISpawnPoint", SpawnPoint("Area4 point", 10, 5)),
            ("baitaSpawnPoint", SpawnPoint("Baita point", 10, 9)),
            ("pozzoPrefab", Landmark<Pozzo>("pozzoVisitedEvent", proximity[0].Item2)),
            ("ceppoPrefab", Landmark<CeppoDiLegno>("ceppoDiLegnoVisitedEvent", proximity[1].Item2)),
            ("stagnoPrefab", Landmark<Stagno>("stagnoVisitedEvent", proximity[2].Item2)),
            ("tombaPrefab", Landmark<Tomba>("tombaVisitedEvent", proximity[3].Item2)),
            ("baitaPrefab", Landmark<Baita>("baitaVisitedEvent"))
        ]);

        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // Every private instance AudioClip field gets a silent two-second clip named after the
        // field.
        foreach (var field in typeof(AudioManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(audio, Clip(field.Name));
        AudioSource Source(string name, AudioClip clip, bool loop)
        {
            var source = Make(name, audio.transform, default).AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            return source;
        }
        // The music source does not loop: with loop on, an area's intro would never end and its loop clip never start.
        Wire(audio, [
            ("backgroundMusicSource", Source("Music", null, false)), ("environmentSoundEffectSource", Source("Ambience", Clip("ambience"), true)),
            ("voiceSource", Source("Voice", null, false)), ("pointOfInterestVisitedEvent", visited), .. areas, .. proximity
        ]);
    }

    /// <summary>A tile 4 units wide; each edge child has a trigger lying inside the tile up to its side, and a wall at the side, off at start.</summary>
    private static GameObject Tile(string name, PlatformEventChannelSO onChangingPlatform)
    {
        var tile = Engine.Prefab(name);
        tile.AddComponent<Platform>();
        foreach (var (edgeTag, side) in new[] { (GameConstants.UP, new Vector3(0, 0, 1)), (GameConstants.DOWN, new Vector3(0, 0, -1)),
                     (GameConstants.RIGHT, new Vector3(1, 0, 0)), (GameConstants.LEFT, new Vector3(-1, 0, 0)) })
        {
            // Each edge sits half a tile out from the tile's centre: UP at (0, 0, 2).
            var edge = Make(edgeTag, tile.transform, side * (TileSize / 2));
            edge.tag = edgeTag;
            var trigger = edge.AddComponent<CapsuleCollider>();
            trigger.isTrigger = true;
            // Shifted half a unit inward, the UP edge's one-unit-deep trigger spans z 1 to 2,
            // inside the tile up to its side.
            trigger.center = side * -0.5f;
            trigger.size = Across(side, 1);
            var wall = edge.AddComponent<BoxCollider>();
            wall.enabled = false;
            // The wall is 0.2 deep, centred on the side itself, and starts disabled.
            wall.size = Across(side, 0.2f);
            Wire(edge.AddComponent<PlatformEdge>(), ("onChangingPlatform", onChangingPlatform), ("capsuleCollider", trigger), ("boxCollider", wall));
        }
        return tile;
    }

    /// <summary>
    /// Full tile length along the edge, the depth across it, 20 high: UP (0, 0, 1) with depth 1
    /// gives (4, 20, 1); LEFT gives (1, 20, 4).
    /// </summary>
    private static Vector3 Across(Vector3 side, float depth) => new(side.x == 0 ? TileSize : depth, 20, side.z == 0 ? TileSize : depth);

    private static void Trigger(GameObject target, float width)
    {
        var trigger = target.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // 20 high, so a body within 10 units above or below the centre counts as inside.
        trigger.size = new Vector3(width, 20, width);
    }

    /// <summary>
    /// 2 * 44100 samples at 44100 per second make a clip two seconds long.
    /// </summary>
    private static AudioClip Clip(string name) => AudioClip.Create(name, 2 * 44100, 1, 44100, false);

    private static GameObject Make(string name, Transform parent, Vector3 position)
    {
        var made = new GameObject(name);
        // Parent is set before position, so the given position is world space and the setter turns
        // it into an offset from the parent.
        made.transform.parent = parent;
        made.transform.position = position;
        return made;
    }

    private static T Wire<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)!.SetValue(target, value);
        return target;
    }
}
