/*
 * Pairs an integer 2D point with an integer tag; the DBX row readers fill both from three int32
 * values.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace GameStateManagementSample
{
    public struct GamePoint
    {
        public Point point;
        public int tag;

        public GamePoint(Point point, int tag)
        {
            this.point = point;
            this.tag = tag;
        }
    }
}
