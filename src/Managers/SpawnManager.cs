/*
 * Builds a grid of platforms from tagged rows in the scene and extends it one cell at a time.
 * Start reads each row object's child transforms into a jagged array and spawns a random prefab at
 * every cell. Each platform gets its row and column and takes the cell's tag as its area.
 * SpawnPlayer places the player above cell [0][0], so Start must run first. SpawnNextPlatform asks
 * GetNextPlatformSpawnPoint for the neighbouring cell in an edge's direction, spawns a random
 * prefab there, configures it through SetupNewPlatform and records it in _platformsSpawned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;
using Environment;
using Object = UnityEngine.Object;
using Constants;

namespace Managers
{
    public class SpawnManager : MonoBehaviour
    {
        [Space]
        [SerializeField] private GameObject[] platformsPrefabs = new GameObject[10];
        [SerializeField] private GameObject platformParent;
        /// <summary>
        /// Jagged grid indexed [row][column] with room for 30 rows; slots past the number of tagged
        /// rows stay null.
        /// </summary>
        private readonly Transform[][] _gridArray = new Transform[30][];
        /// <summary>
        /// Holds only platforms added by SpawnNextPlatform; those created in Start are not added
        /// here.
        /// </summary>
        private List<Platform> _platformsSpawned = new List<Platform>();

        private void Start()
        {
            // Row indices follow the order in which this call returns the tagged objects.
            GameObject[] rows = GameObject.FindGameObjectsWithTag(GameConstants.ROWS_TAG);

            for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
            {
                // GetComponentsInChildren returns the row's own transform first, and Skip(1) drops
                // it. Nested descendants of the cells would also be included.
                _gridArray[rowIndex] = rows[rowIndex].GetComponentsInChildren<Transform>().Skip(1).ToArray();
            }

            // Walks only the slots filled by a tagged row; the rest stay null.
            for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
            {
                for (int colIndex = 0; colIndex < _gridArray[rowIndex].Length; colIndex++)
                {
                    var platform = Instantiate(GetRandomPlatformPrefabs(), _gridArray[rowIndex][colIndex].position,
                        Quaternion.identity, platformParent.transform);
                    // Example: the third cell of the second row becomes Coordinates (1, 2).
                    platform.GetComponent<Platform>().Coordinates = new PlatformCoordinates(rowIndex, colIndex);
                    platform.GetComponent<Platform>().Area = _gridArray[rowIndex][colIndex].tag;
                }
            }
        }

        public GameObject SpawnPlayer(GameObject playerPrefab)
        {
            // Needs Start to have filled row 0; the player appears 5 units above its first cell.
            Vector3 spawnPoint = _gridArray[0][0].position;
            spawnPoint.y += 5;

            return Instantiate(playerPrefab, spawnPoint, Quaternion.identity);
        }

        /// <summary>
        /// Returns the neighbouring cell's transform and whether _platformsSpawned already holds a
        /// platform at those coordinates. UP and DOWN move y within the row, while RIGHT and LEFT
        /// move x across rows. An unknown tag or a border edge gives (null, false).
        /// </summary>
        [CanBeNull]
        public (Transform, bool) GetNextPlatformSpawnPoint(Platform currentPlatform, string boxTag)
        {
            bool isPlatformCreated = false;

            if (boxTag.Equals(GameConstants.UP) && !IsLastUp(currentPlatform))
            {
                // Example: from (2, 3) going Up, this looks for a spawned platform at (2, 4).
                if (_platformsSpawned.Exists(item =>
                        item.Coordinates.x == currentPlatform.Coordinates.x &&
                        item.Coordinates.y == currentPlatform.Coordinates.y + 1))
                {
                    isPlatformCreated = true;
                }

                return (_gridArray[currentPlatform.Coordinates.x][currentPlatform.Coordinates.y + 1],
                    isPlatformCreated);
            }

            if (boxTag.Equals(GameConstants.DOWN) && !IsLastDown(currentPlatform))
            {
                if (_platformsSpawned.Exists(item =>
                        item.Coordinates.x == currentPlatform.Coordinates.x &&
                        item.Coordinates.y == currentPlatform.Coordinates.y - 1))
                {
                    isPlatformCreated = true;
                }

                return (_gridArray[currentPlatform.Coordinates.x][currentPlatform.Coordinates.y - 1],
                    isPlatformCreated);
            }

            if (boxTag.Equals(GameConstants.RIGHT) && !IsLastRight(currentPlatform))
            {
                if (_platformsSpawned.Exists(item =>
                        item.Coordinates.x == currentPlatform.Coordinates.x + 1 &&
                        item.Coordinates.y == currentPlatform.Coordinates.y))
                {
                    isPlatformCreated = true;
                }

                // IsLastRight has already checked that row x + 1 exists.
                return (_gridArray[currentPlatform.Coordinates.x + 1][currentPlatform.Coordinates.y],
                    isPlatformCreated);
            }

            if (boxTag.Equals(GameConstants.LEFT) && !IsLastLeft(currentPlatform))
            {
                if (_platformsSpawned.Exists(item =>
                        item.Coordinates.x == currentPlatform.Coordinates.x - 1 &&
                        item.Coordinates.y == currentPlatform.Coordinates.y))
                {
                    isPlatformCreated = true;
                }

                return (_gridArray[currentPlatform.Coordinates.x - 1][currentPlatform.Coordinates.y],
                    isPlatformCreated);
            }

            // SpawnNextPlatform reads this null transform as nothing to spawn.
            return (null, false);
        }

        public GameObject GetRandomPlatformPrefabs()
        {
            // The int overload of Random.Range excludes the maximum, so the index runs from 0 to
            // Length - 1. An empty array makes the lookup throw.
            int index = UnityEngine.Random.Range(0, platformsPrefabs.Length);
            return platformsPrefabs[index];
        }

        /// <summary>
        /// Gives the new platform the coordinates one step from currentPlatform in the boxTag
        /// direction and takes its area from the spawn cell's tag. It also disables the capsule
        /// collider on the new platform's edge that faces back toward currentPlatform. Each branch
        /// takes the first PlatformEdge with the opposite tag, so a prefab without one makes
        /// ToArray()[0] throw.
        /// </summary>
        public void SetupNewPlatform(Platform currentPlatform, GameObject newPlatform, string boxTag,
            Transform newSpawnPoint)
        {
            if (boxTag.Equals(GameConstants.UP))
            {
                newPlatform.GetComponent<Platform>().Coordinates = new PlatformCoordinates(
                    currentPlatform.Coordinates.x,
                    currentPlatform.Coordinates.y + 1);
                // Example: moving Up from (1, 4) gives (1, 5) and turns off the Down edge's
                // capsule, the same collider PlatformEdge turns off after firing.
                newPlatform.GetComponentsInChildren<PlatformEdge>().Where(item => item.tag.Equals(GameConstants.DOWN))
                    .ToArray()[0]
                    .GetComponent<CapsuleCollider>().enabled = false;
                newPlatform.GetComponent<Platform>().Area = newSpawnPoint.tag;
            }

            if (boxTag.Equals(GameConstants.DOWN))
            {
                newPlatform.GetComponent<Platform>().Coordinates = new PlatformCoordinates(
                    currentPlatform.Coordinates.x,
                    currentPlatform.Coordinates.y - 1);
                newPlatform.GetComponentsInChildren<PlatformEdge>().Where(item => item.tag.Equals(GameConstants.UP))
                    .ToArray()[0]
                    .GetComponent<CapsuleCollider>().enabled = false;
                newPlatform.GetComponent<Platform>().Area = newSpawnPoint.tag;
            }

            if (boxTag.Equals(GameConstants.RIGHT))
            {
                newPlatform.GetComponent<Platform>().Coordinates = new PlatformCoordinates(
                    currentPlatform.Coordinates.x + 1,
                    currentPlatform.Coordinates.y);
                newPlatform.GetComponentsInChildren<PlatformEdge>().Where(item => item.tag.Equals(GameConstants.LEFT))
                    .ToArray()[0]
                    .GetComponent<CapsuleCollider>().enabled = false;
                newPlatform.GetComponent<Platform>().Area = newSpawnPoint.tag;
            }

            if (boxTag.Equals(GameConstants.LEFT))
            {
                newPlatform.GetComponent<Platform>().Coordinates = new PlatformCoordinates(
                    currentPlatform.Coordinates.x - 1,
                    currentPlatform.Coordinates.y);
                newPlatform.GetComponentsInChildren<PlatformEdge>().Where(item => item.tag.Equals(GameConstants.RIGHT))
                    .ToArray()[0]
                    .GetComponent<CapsuleCollider>().enabled = false;
                newPlatform.GetComponent<Platform>().Area = newSpawnPoint.tag;
            }
        }

        public void SpawnNextPlatform(Platform currentPlatform, string boxTag)
        {
            GameObject newPlatform = GetRandomPlatformPrefabs();
            // Only the transform is used here; the tuple's created flag is not read.
            Transform newSpawnPoint = GetNextPlatformSpawnPoint(currentPlatform, boxTag).Item1;

            // Null means a border edge or an unknown tag, so nothing is spawned.
            if (newSpawnPoint == null)
                return;

            GameObject platform = Instantiate(newPlatform,
                newSpawnPoint.position,
                Quaternion.identity, platformParent.transform);

            SetupNewPlatform(currentPlatform, platform, boxTag, newSpawnPoint);
            // Once added, GetNextPlatformSpawnPoint can find this platform by its coordinates.
            _platformsSpawned.Add(platform.GetComponent<Platform>());
        }

        private bool IsLastUp(Platform currentPlatform)
        {
            // The row's last cell is the upper border for y; y == 0 is the lower one.
            return currentPlatform.Coordinates.y == _gridArray[currentPlatform.Coordinates.x].Length - 1;
        }

        private bool IsLastDown(Platform currentPlatform)
        {
            return currentPlatform.Coordinates.y == 0;
        }

        private bool IsLastRight(Platform currentPlatform)
        {
            // With fewer than 30 rows, the slot after the last row is null.
            return currentPlatform.Coordinates.x == _gridArray.Length - 1 ||
                   _gridArray[currentPlatform.Coordinates.x + 1] == null;
        }

        /// <summary>
        /// Row 0 is the first row in the order Start read them.
        /// </summary>
        private bool IsLastLeft(Platform currentPlatform)
        {
            return currentPlatform.Coordinates.x == 0;
        }
    }
}
