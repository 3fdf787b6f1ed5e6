/*
 * A coral obstacle built from one data row. Load takes the position from the first point and the
 * rotation from the direction from the first point to the second. The coral registers a collision
 * circle of radius 65 around that position. Any swimmer contact ends the level as a loss.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Furry
{
    public class GameItem_Corail : GameItem
    {
        int count;
        Vector2 pos;
        GameImage giCorail;
        float m_rotRad;


        DBXRow_Corail m_row;
        private GameItem_Corail(DBXRow_Corail row)
        {
            m_row = row;
        }

        /// <summary>
        /// Rebuilds from the stored row, so the copy starts from the row's values rather than this
        /// instance's current state.
        /// </summary>
        public override GameItem[] Clone()
        {
            return GameItem_Corail.Load(m_row);
        }
        public static GameItem[] Load(DBXRow_Corail row)
        {
            GameItem_Corail gic = new GameItem_Corail(row);
            gic.tag = row.giTag;
            gic.points.AddRange(row.points);

            gic.giCorail = XNAGame.Inst.GameData.tilesets["char"]["corail"];

            // With no points, pos stays at (0, 0).
            if (gic.points.Count > 0)
            {
                gic.pos.X = gic.points[0].point.X;
                gic.pos.Y = gic.points[0].point.Y;
            }

            // Rotation needs a second point; with one point m_rotRad stays 0.
            if (gic.points.Count >= 2)
            {
                gic.m_rotRad = MathH.DistanceToRadiant(gic.points[1].point.X - gic.points[0].point.X, gic.points[1].point.Y - gic.points[0].point.Y);
            }
            return GameItem.OneToArray(gic);
        }
        public override GameItemType ItemType()
        {
            return GameItemType.Corail;
        }

        public override void registerForCollision(CollisionManager collisionManager)
        {
            collisionManager.AddGICercleCol(new Cercle(pos, 65));
        }

        public override void HandleNageuseCollision(CollisionManager collisionManager)
        {
            XNAGame.Inst.CurrentLevel.Lose();
        }

        public override void Update()
        {
        }

        public override void Draw(CameraInfo cameraInfo)
        {
            // World position minus the viewport's top-left corner gives the screen position.
            // Example: pos (700, 300) with viewport left 640 and top 0 draws at (60, 300).
            Vector2 adjustedPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, adjustedPos, giCorail.srcRect, Color.White, m_rotRad, giCorail.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
        }
    }
}
