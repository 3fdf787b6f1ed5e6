/*
 * Holds the swimmer's image from the char tileset and a fixed rotation center of (35, 27), and
 * builds Nageuse instances that receive this description along with position, angle and
 * controlling player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameStateManagementSample
{
    public class NageuseDescription
    {
        GameImage m_giNageuse;
        Vector2 m_rotCenter;

        public NageuseDescription()
        {
            m_giNageuse = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar"];
            m_rotCenter = new Vector2(35f, 27f);
        }

        public Nageuse createNageuse(Vector2 pos, float angle, Microsoft.Xna.Framework.PlayerIndex controllingPlayer)
        {
            return new Nageuse(this, pos, angle, 6, controllingPlayer);
        }

        public GameImage giNageuse { get { return m_giNageuse; } }
        public Vector2 RotCenter { get { return m_rotCenter; } }
    }
}
