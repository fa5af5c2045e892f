/*
 * Holds the tag strings shared by the grid, edges and player. SpawnManager compares the four
 * direction strings with edge tags, and PlatformEdge checks PLAYER.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Constants
{
    public static class GameConstants
    {
        /// <summary>
        /// ROWS_TAG finds the grid rows when SpawnManager starts.
        /// </summary>
        public static readonly string ROWS_TAG = "Rows";
        public static readonly string CELL_TAG = "Cell";
        public static readonly string UP = "Up";
        public static readonly string DOWN = "Down";
        public static readonly string LEFT = "Left";
        public static readonly string RIGHT = "Right";
        public static readonly string PLAYER = "Character";
        public static readonly string AREA1 = "Area1";
        public static readonly string AREA2 = "Area2";
        public static readonly string AREA3 = "Area3";
        public static readonly string AREA4 = "Area4";
        public static readonly string AREA5 = "Area5";
    }
}
