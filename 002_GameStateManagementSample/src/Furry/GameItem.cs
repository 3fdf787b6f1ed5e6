/*
 * Defines the abstract base shared by every level object. Subclasses supply the item type,
 * cloning, collision registration and handling, per-frame update and drawing. The base holds the
 * item's point list, a tag, an exists flag and the IsInEverySector flag. Level reads that flag to
 * decide which sectors hold the item.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Furry
{
    public abstract class GameItem
    {
        public abstract GameItemType ItemType();
        /// <summary>
        /// Returns an array so that one item can clone into several.
        /// </summary>
        public abstract GameItem[] Clone();

        /// <summary>
        /// When true, Level files the item into all sectors instead of only those around its first
        /// point.
        /// </summary>
        public bool IsInEverySector = false;

        public abstract void HandleNageuseCollision(CollisionManager collisionManager);

        public abstract void registerForCollision(CollisionManager collisionManager);
        public virtual void HandleNageuseMainsCollision(CollisionManager collisionManager) { }
        public virtual void HandleNageusePiedsCollision(CollisionManager collisionManager) { }

        public abstract void Update();
        public abstract void Draw(CameraInfo cameraInfo);

        List<GamePoint> m_points = new List<GamePoint>();
        public List<GamePoint> points
        {
            get
            {
                return m_points;
            }
        }
        /// <summary>
        /// Builds a new list of new GamePoint values, so changes to the copy's list do not touch
        /// m_points.
        /// </summary>
        public List<GamePoint> ClonePoints()
        {
            List<GamePoint> points = new List<GamePoint>();
            foreach (GamePoint gp in this.m_points)
            {
                points.Add(new GamePoint(gp.point,gp.tag));
            }
            return points;
        }


        public int tag;


        public bool exists = true;

        /// <summary>
        /// Wraps a single item for Clone and Load results, which return arrays.
        /// </summary>
        protected static GameItem[] OneToArray(GameItem gi)
        {
            GameItem[] retVal = new GameItem[1];
            retVal[0] = gi;
            return retVal;
        }
    }
}
