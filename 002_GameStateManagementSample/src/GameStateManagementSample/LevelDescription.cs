/*
 * Holds the level being played, taken by cloning an entry of GameData.levels, together with the
 * water image, and draws the water backdrop for a viewport.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameStateManagementSample
{
    public class LevelDescription
    {
        public GameImage giEau;
        
        public Level level;

        public LevelDescription(int levelNum)
        {
            giEau = XNAGame.Inst.GameData.tilesets["char"]["eau"];

            level = XNAGame.Inst.GameData.levels[levelNum].Clone();
        }

        public void DrawBackWater(Rectangle viewport)
        {
            float at_screen_top = viewport.Y;
            float at_screen_height = viewport.Height;
            
            float offsetY = 0;
            
            // Above the surface the water is drawn offsetY pixels down and shortened to match:
            // viewport Y -100, height 720 gives offsetY 100, height 620.
            if (at_screen_top < 0)
            {
                offsetY = -at_screen_top;
                at_screen_height = at_screen_height + at_screen_top;
                at_screen_top = 0;
                
            }

            // Each source pixel row of the water image covers level.Depth world pixels, so with
            // Depth 40 and top 130 the source starts 3 rows down; (int)level.Depth must not be 0.
            int moddedTopY = ((int)at_screen_top) % (int)level.Depth;
            int base_y = ((int)at_screen_top - moddedTopY) / (int)level.Depth;

            Rectangle repeat_rect = new Rectangle(giEau.srcRect.X + 1, giEau.srcRect.Y + base_y, 1, (int)(at_screen_height / level.Depth) + 2);
            Vector2 dest_origin = new Vector2(0, offsetY);
            Vector2 stretch = new Vector2(Globals.ScrResX, (level.Depth + 0.5f));
            XNAGame.Inst.sb.Draw(
                XNAGame.Inst.GameData.mainTex,
                dest_origin, repeat_rect, Color.White, 0.0f, new Vector2(0, 0), stretch, SpriteEffects.None, 0f);
        }
    }
}
