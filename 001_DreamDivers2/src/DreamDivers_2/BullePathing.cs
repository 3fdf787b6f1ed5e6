/*
 * Each Update call lowers Y by 0.5 and adds 3·sin(tick/5) to X, so the returned position rises
 * while weaving from side to side.
 */
using System;
using Microsoft.Xna.Framework;

namespace DreamDivers_2
{
	public class BullePathing : IBullePathing
	{
		public BullePathing(Vector2 pos)
		{
			m_pos = pos;
		}
		Vector2 m_pos;
		int m_tick;
		public Vector2 Update()
		{
			m_pos.Y -= .5f;
			m_tick++;
			m_pos.X += 3.0f * (float)Math.Sin(m_tick / 5.0f);
			return m_pos;
		}
	}
}
