/*
 * Sets up a play session and controls passage between areas. Start spawns the player through
 * spawnManager, hands the player to playerManager, places the Pozzo point of interest, aims the
 * camera at the player, and then subscribes to platform changes. Each platform change passes a
 * tile and an edge tag, and the neighbouring spawn point is looked up for that edge. The edge is
 * then left alone, closed with a wall, or, when the required point of interest was visited,
 * opened: the next area's event is raised, the area is marked entered and the next point of
 * interest is spawned. The stages run Pozzo, Ceppo, Stagno, Tomba, then Baita once the first four
 * are visited.
 */
using System.Linq;
using Constants;
using Environment;
using Events;
using PointsOfInterest;
using UnityEngine;

namespace Managers
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// PlayerManager is a plain serializable class, so this field holds an inspector-configured
        /// instance rather than a scene component.
        /// </summary>
        [Header("Manager")] public PlayerManager playerManager;
        public SpawnManager spawnManager;
        [SerializeField] private GameObject playerPrefab;
        [SerializeField] private Camera.CameraControl cameraControl;
        
        [Space]
        [Header("Point of interest spawn point")]
        [SerializeField]
        private GameObject pozzoSpawnPoint;
        /// <summary>
        /// The spawn point used belongs to the area being entered. Ceppo and Stagno can appear in
        /// area 2 or area 4, Stagno and Tomba in area 3, and Tomba in area 4 when coming from area
        /// 3.
        /// </summary>
        [SerializeField] private GameObject area2POISpawnPoint;
        [SerializeField] private GameObject area3POISpawnPoint;
        [SerializeField] private GameObject area4POISpawnPoint;
        [SerializeField] private GameObject baitaSpawnPoint;

        [Space]
        [Header("Point of interest prefabs")]
        [SerializeField]
        private GameObject pozzoPrefab;
        [SerializeField] private GameObject ceppoPrefab;
        [SerializeField] private GameObject stagnoPrefab;
        [SerializeField] private GameObject tombaPrefab;
        [SerializeField] private GameObject baitaPrefab;

        [Header("Events")]
        [SerializeField]
        private PlatformEventChannelSO onChangingPlatform;
        [SerializeField] private VoidEventChannelSO onAreaCeppoEntering;
        [SerializeField] private VoidEventChannelSO onAreaStagnoEntering;
        [SerializeField] private VoidEventChannelSO onAreaTombaEntering;
        [SerializeField] private VoidEventChannelSO onAreaBaitaEntering;

        /// <summary>
        /// Instance must be assigned before Setup, which reads a component from it, and before the
        /// camera is given its transform.
        /// </summary>
        private void Start()
        {
            playerManager.Instance = spawnManager.SpawnPlayer(playerPrefab);
            playerManager.Setup();
            SpawnPozzoPointOfInterest();
            cameraControl.SetTarget(playerManager.Instance.transform);

            // Subscribed last, so platform changes are only handled once the player and the first
            // point of interest exist.
            onChangingPlatform.OnEventRaised += ChangingPlatform;
        }

        private void SpawnPozzoPointOfInterest()
        {
            Instantiate(pozzoPrefab, pozzoSpawnPoint.transform.position, Quaternion.identity);
        }

        private void SpawnCeppo(GameObject spawnPoint)
        {
            Instantiate(ceppoPrefab, spawnPoint.transform.position, Quaternion.identity);
        }

        private void SpawnStagno(GameObject spawnPoint)
        {
            Instantiate(stagnoPrefab, spawnPoint.transform.position, Quaternion.identity);
        }


        private void SpawnTomba(GameObject spawnPoint)
        {
            Instantiate(tombaPrefab, spawnPoint.transform.position, Quaternion.identity);
        }

        private void SpawnBaita(GameObject spawnPoint)
        {
            Instantiate(baitaPrefab, spawnPoint.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// Example: a tile in AREA1 with an edge leading to AREA2, Pozzo visited and the Ceppo area
        /// not yet entered. The first inner branch removes the wall, raises onAreaCeppoEntering,
        /// sets the flag and spawns Ceppo at area2POISpawnPoint. When both tiles belong to the same
        /// area, the area check fails and nothing changes.
        /// </summary>
        public void ChangingPlatform(Platform currentPlatform, string boxTag)
        { 
            (Transform nextPlatformSpawnPoint, bool isPlatformCreated) = spawnManager.GetNextPlatformSpawnPoint(currentPlatform, boxTag);

            // A tile already spawned beside this one is always passed, so no wall is touched.
            if (isPlatformCreated)
            {
                return;
            }
            
            // Null means nothing can be placed past this edge, so the edge is closed.
            if (nextPlatformSpawnPoint == null)
            {
                CreateWall(currentPlatform, boxTag);
                return;
            }
            
            // The neighbour's tag names its area and is compared with the current tile's Area
            // string.
            if (nextPlatformSpawnPoint != null && !currentPlatform.Area.Equals(nextPlatformSpawnPoint.tag))
            {
                // Matches leaving area 1 for area 2 or area 4. Because && binds tighter than ||,
                // each half is a complete from/to pair.
                if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA2) &&
                    currentPlatform.Area.Equals(GameConstants.AREA1) || nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA4) && currentPlatform.Area.Equals(GameConstants.AREA1))
                {
                    // The first exit from area 1 needs Pozzo visited, and it opens the Ceppo
                    // stage.
                    if (!playerManager.isAreaCeppoEntered && playerManager.IsPozzoVisited())
                    {
                        RemoveWall(currentPlatform, boxTag);
                        onAreaCeppoEntering.RaiseEvent();
                        playerManager.isAreaCeppoEntered = true;
                        if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA2))
                        {
                            SpawnCeppo(area2POISpawnPoint);
                        }
                        else if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA4))
                        {
                            SpawnCeppo(area4POISpawnPoint);
                        }
                        return;
                    }
                    else if (playerManager.isAreaCeppoEntered && !playerManager.isAreaStagnoEntered && playerManager.IsCeppoDiLegnoVisited())
                    {
                        RemoveWall(currentPlatform, boxTag);
                        onAreaStagnoEntering.RaiseEvent();
                        playerManager.isAreaStagnoEntered = true;
                        if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA2))
                        {
                            SpawnStagno(area2POISpawnPoint);
                        }
                        else if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA4))
                        {
                            SpawnStagno(area4POISpawnPoint);
                        }
                        return;
                    }
                    else
                    {
                        CreateWall(currentPlatform, boxTag);
                    }
                }

                // Matches entering area 3 from area 2 or area 4. Both paths use
                // area3POISpawnPoint.
                if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA3) &&
                    currentPlatform.Area.Equals(GameConstants.AREA2) || nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA3) &&
                    currentPlatform.Area.Equals(GameConstants.AREA4))
                {
                    if (!playerManager.isAreaStagnoEntered && playerManager.IsCeppoDiLegnoVisited())
                    {
                        RemoveWall(currentPlatform, boxTag);
                        onAreaStagnoEntering.RaiseEvent();
                        playerManager.isAreaStagnoEntered = true;
                        SpawnStagno(area3POISpawnPoint);
                        return;
                    }
                    else if (playerManager.isAreaStagnoEntered && !playerManager.isAreaTombaEntered && playerManager.IsStagnoVisited())
                    {
                        RemoveWall(currentPlatform, boxTag);
                        onAreaTombaEntering.RaiseEvent();
                        playerManager.isAreaTombaEntered = true;
                        SpawnTomba(area3POISpawnPoint);
                        return;
                    }
                    else
                    {
                        CreateWall(currentPlatform, boxTag);
                    }
                }

                // Entering area 4 from area 3 can only open the Tomba stage.
                if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA4) &&
                    currentPlatform.Area.Equals(GameConstants.AREA3))
                {
                    if (playerManager.isAreaStagnoEntered && !playerManager.isAreaTombaEntered && playerManager.IsStagnoVisited())
                    {
                        RemoveWall(currentPlatform, boxTag);
                        onAreaTombaEntering.RaiseEvent();
                        playerManager.isAreaTombaEntered = true;
                        SpawnTomba(area4POISpawnPoint);
                        return;
                    }
                    else
                    {
                        CreateWall(currentPlatform, boxTag);
                    }
                }
                
                // Area 5 is tested whatever the source area is. It opens once Pozzo, Ceppo, Stagno
                // and Tomba are all visited and Baita has not yet been entered.
                if (nextPlatformSpawnPoint.tag.Equals(GameConstants.AREA5) && !playerManager.isAreaBaitaEntered && playerManager.IsAll4AreaVisited())
                {
                    RemoveWall(currentPlatform, boxTag);
                    onAreaBaitaEntering.RaiseEvent();
                    playerManager.isAreaBaitaEntered = true;
                    SpawnBaita(baitaSpawnPoint);
                    return;
                }

                // Every branch that opens a border returns, so this runs only where nothing opened.
                CreateWall(currentPlatform, boxTag);
            }
        }

        /// <summary>
        /// If no child PlatformEdge carries boxTag, the array is empty and indexing [0] throws.
        /// </summary>
        private void CreateWall(Platform currentPlatform, string boxTag)
        {
            // Enables the BoxCollider of the first matching edge, the one RemoveWall disables.
            currentPlatform.GetComponentsInChildren<PlatformEdge>()
                .Where(item => item.tag.Equals(boxTag))
                .ToArray()[0].GetComponent<BoxCollider>()
                .enabled = true;
        }

        /// <summary>
        /// Mirror of CreateWall: disabling the first matching edge's collider lets the player cross
        /// that edge.
        /// </summary>
        private void RemoveWall(Platform currentPlatform, string boxTag)
        {
            currentPlatform.GetComponentsInChildren<PlatformEdge>()
                .Where(item => item.tag.Equals(boxTag))
                .ToArray()[0].GetComponent<BoxCollider>()
                .enabled = false;
        }
    }
}
