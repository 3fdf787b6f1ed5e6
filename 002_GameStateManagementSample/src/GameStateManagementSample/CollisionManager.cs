/*
 * Runs one collision pass between the swimmer and the current level's existing game items. Items
 * register circles through AddGICercleCol, each circle is tested against the swimmer's body, hand
 * and foot circles, and the owning item's handler runs; handlers may call FlagForRemoval, and
 * flagged items are removed from the level at the end. The shared cursor m_currentGIIdx links
 * these steps, so both callbacks only make sense during ManageCollisions.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace GameStateManagementSample
{
    public class CollisionManager
    {
        /// <summary>
        /// Pairs a collision circle with the index, in the level's gameItems list, of the item that
        /// registered it.
        /// </summary>
        struct CercleCol
        {
            public Cercle cercle;
            public int parentGIIndex;
        }

        private CercleCol[] m_cerclesCols = new CercleCol[10000];
        /// <summary>
        /// Holds the item index during registration and the circle index during testing;
        /// AddGICercleCol and FlagForRemoval read it in those two roles.
        /// </summary>
        private int m_currentGIIdx = 0;
        private int m_cerclesColsCount = 0;

        private int[] m_flaggedForRemoval = new int[10000];
        private int m_flaggedForRemovalCount = 0;

        public void ManageCollisions()
        {
            m_cerclesColsCount = 0;
            m_flaggedForRemovalCount = 0;

            m_currentGIIdx = 0;
            while (m_currentGIIdx < XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems.Count)
            {
                if (XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_currentGIIdx].exists)
                {
                    XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_currentGIIdx].registerForCollision(this);
                }
                m_currentGIIdx++;
            }

            Cercle cerclePrincipal = XNAGame.Inst.CurrentLevel.m_nageuse.Cercle();
            Cercle cerclePrincipalMains = XNAGame.Inst.CurrentLevel.m_nageuse.CercleMains();
            Cercle cerclePrincipalPieds1 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
            Cercle cerclePrincipalPieds2 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds2();
            Cercle cerclePrincipalPieds3 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds3();
            Cercle cerclePrincipalPieds4 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds4();

            m_currentGIIdx = 0;
            while (m_currentGIIdx < m_cerclesColsCount)
            {
                // Tests run body, then hands, then feet, so a circle touching several of them
                // reaches only the first matching handler, once per pass.
                if (MathH.Collides(cerclePrincipal, m_cerclesCols[m_currentGIIdx].cercle))
                {
                    // Collision du corps
                    XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageuseCollision(this);
                }
                else if (MathH.Collides(cerclePrincipalMains, m_cerclesCols[m_currentGIIdx].cercle))
                {
                    XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageuseMainsCollision(this);
                }
                else if (MathH.Collides(cerclePrincipalPieds1, m_cerclesCols[m_currentGIIdx].cercle) ||
                    MathH.Collides(cerclePrincipalPieds2, m_cerclesCols[m_currentGIIdx].cercle) ||
                    MathH.Collides(cerclePrincipalPieds3, m_cerclesCols[m_currentGIIdx].cercle) ||
                    MathH.Collides(cerclePrincipalPieds4, m_cerclesCols[m_currentGIIdx].cercle))
                {
                    XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageusePiedsCollision(this);
                }


                m_currentGIIdx++;
            }

            // Circles are registered in item order, so flagged indices are ascending; removing
            // from the end keeps the smaller indices pointing at the right items.
            for (int i = m_flaggedForRemovalCount - 1; i >= 0; i--)
            {
                XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems.RemoveAt(m_flaggedForRemoval[i]);
            }
        }

        /// <summary>
        /// Stamps the circle with m_currentGIIdx, so it must be called from registerForCollision
        /// while the first loop is on the owning item.
        /// </summary>
        public void AddGICercleCol(Cercle cercle)
        {
            m_cerclesCols[m_cerclesColsCount].cercle = cercle;
            m_cerclesCols[m_cerclesColsCount].parentGIIndex = m_currentGIIdx;
            m_cerclesColsCount++;
        }

        /// <summary>
        /// Only valid while a collision handler runs, since it flags the item that registered the
        /// current circle.
        /// </summary>
        public void FlagForRemoval()
        {
            // Here m_currentGIIdx is the circle index of the second loop, hence the lookup through
            // m_cerclesCols to reach the item.
            m_flaggedForRemoval[m_flaggedForRemovalCount] = m_cerclesCols[m_currentGIIdx].parentGIIndex;
            m_flaggedForRemovalCount++;
        }
    }


}
