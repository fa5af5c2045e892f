/*
 * A mutable pair of grid indices: x selects the row array and y the cell within it.
 */
using UnityEngine;

namespace Environment
{
    public class PlatformCoordinates
    {
        public int x { get; set; }
        public int y { get; set; }

        public PlatformCoordinates(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
