/*
 * A collectible treasure built from one data row holding a single point. Update makes it bob
 * vertically around that point's Y. Contact with the swimmer's body or hands calls Win with the
 * current level number and treasureIndex. Both the in-level drawing and the minimap drawing show a
 * grey sprite once saved data marks the treasure as found. The minimap sprite is drawn only once
 * its 64-pixel cell has been explored.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Furry
{
    public class GameItem_Treasure : GameItem
    {
        int count;
        Vector2 pos;
        GameImage giTreasure;
        GameImage giTreasureGris;
        public int treasureIndex;


        DBXRow_Treasure m_row;
        private GameItem_Treasure(DBXRow_Treasure row)
        {
            m_row = row;
        }

        /// <summary>
        /// Load never sets treasureIndex, so the copy takes it from this instance.
        /// </summary>
        public override GameItem[] Clone()
        {
            GameItem[] retVal = GameItem_Treasure.Load(m_row);
            ((GameItem_Treasure)retVal[0]).treasureIndex = treasureIndex;
            return retVal;
        }
        public static GameItem[] Load(DBXRow_Treasure row)
        {
            GameItem_Treasure git = new GameItem_Treasure(row);
            git.tag = row.giTag;
            // Load adds exactly one point, so points[0] below always exists.
            git.points.Add(row.point);

            git.giTreasure = XNAGame.Inst.GameData.tilesets["char"]["tresorEtoile"];
            git.giTreasureGris = XNAGame.Inst.GameData.tilesets["char"]["tresorEtoileGris"];

            git.pos.X = git.points[0].point.X;
            git.pos.Y = git.points[0].point.Y;
            return GameItem.OneToArray(git);
        }
        public override GameItemType ItemType()
        {
            return GameItemType.Treasure;
        }

        public override void registerForCollision(CollisionManager collisionManager)
        {
            // The collision circle has radius 26 around the current, bobbing position.
            collisionManager.AddGICercleCol(new Cercle(pos, 26));
        }

        /// <summary>
        /// Contact with the hands counts the same as contact with the body.
        /// </summary>
        public override void HandleNageuseMainsCollision(CollisionManager collisionManager)
        {
            HandleNageuseCollision(collisionManager);
        }

        public override void HandleNageuseCollision(CollisionManager collisionManager)
        {
            XNAGame.Inst.CurrentLevel.Win(XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber, treasureIndex);
        }

        public override void Update()
        {
            count++;
            // The position moves up to 5 pixels above and below the row's Y, with one full swing
            // every 2π × 5 ≈ 31.4 updates. Example: count 8 gives sin(1.6) ≈ 1.0, so Y is about 5
            // below the base.
            pos.Y = points[0].point.Y + 5 * (float)Math.Sin(count / 5f);
        }

        public void DrawMiniMap(int xOffSet, int yOffSet)
        {
            // The minimap is at 1/16 scale. Example: pos (1280, 640) with offsets (10, 20) lands
            // at (90, 60) and checks explored cell (20, 10).
            Vector2 miniPos = new Vector2(pos.X / 16 + xOffSet, pos.Y / 16 + yOffSet);
            int xCell = (int)pos.X / 64;
            int yCell = (int)pos.Y / 64;
            if (XNAGame.Inst.GameData.SavedData.exploredMinimap[m_row.levelNumber, xCell, yCell])
            {
                if (XNAGame.Inst.GameData.SavedData.IsTreasureFound(m_row.levelNumber, treasureIndex))
                {
                    XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, miniPos, giTreasureGris.srcRect, Color.White, 0, giTreasureGris.rotCenter, new Vector2(0.33f, 0.33f), SpriteEffects.None, 0);
                }
                else
                {
                    XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, miniPos, giTreasure.srcRect, Color.White, 0, giTreasure.rotCenter, new Vector2(0.33f, 0.33f), SpriteEffects.None, 0);
                }
            }
        }

        public override void Draw(CameraInfo cameraInfo)
        {
            Vector2 adjustedPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
            // A treasure already recorded as found for this level and index is drawn with the grey
            // sprite.
            if (XNAGame.Inst.GameData.SavedData.IsTreasureFound(m_row.levelNumber, treasureIndex))
            {
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, adjustedPos, giTreasureGris.srcRect, Color.White, 0, giTreasureGris.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
            }
            else
            {
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, adjustedPos, giTreasure.srcRect, Color.White, 0, giTreasure.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
            }
        }
    }
}
